/*
 * Turns any object into a byte array; the byte format is left to implementers.
 */
namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    internal interface ISerializer
    {
        byte[] Serialize(object obj);
    }
}
