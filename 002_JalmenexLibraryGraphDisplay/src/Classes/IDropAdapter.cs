/*
 * Exposes a format string and a method that maps data to an object.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors
{
    public interface IDropAdapter
    {
        string FormatData { get; }

        object GetRealObject(object data);
    }
}
