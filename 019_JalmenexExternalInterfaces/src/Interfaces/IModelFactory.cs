/*
 * Creates a model from a DeviceInfo boundary object.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IModelFactory
    {
        IModelInfo CreateModel(BoundaryObjects.DeviceInfo deviceInfo);
    }
}
