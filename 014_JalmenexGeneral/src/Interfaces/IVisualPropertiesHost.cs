/*
 * Returns a visual property's value looked up by integer id.
 */
namespace Jalmenex.General.Interfaces
{
    public interface IVisualPropertiesHost
    {
        object GetPropertyValue(int id);
    }
}
