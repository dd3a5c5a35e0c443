/*
 * Enumeration that distinguishes two memory kinds, System and External.
 */
namespace Jalmenex.LibraryGraphDisplay.Compilation
{
    public enum MemoryType
    {
        System,

        External
    }
}
