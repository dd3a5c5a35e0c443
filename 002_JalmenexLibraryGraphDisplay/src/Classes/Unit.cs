/*
 * An empty struct with one shared default Instance; it holds no data.
 */
namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal struct Unit
    {
        public static Unit Instance { get; } = new();
    }
}
