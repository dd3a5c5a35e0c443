/*
 * A titled property whose value is exposed as an untyped object.
 */
namespace Jalmenex.ExternalInterfaces
{
    public interface IProperty
    {
        object Property { get; }
        string Title { get; }
    }
}
