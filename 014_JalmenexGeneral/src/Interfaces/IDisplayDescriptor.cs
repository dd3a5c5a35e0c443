/*
 * Describes a display: height, width, code page and a settable resource string.
 */
namespace Jalmenex.General.Interfaces
{
    public interface IDisplayDescriptor
    {
        int Height { get; }
        int Width { get; }
        int CodePage { get; }
        string ResourceVisualObjects { get; set; }
    }
}
