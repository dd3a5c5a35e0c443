/*
 * Writes itself through an IDataWriter at an address, returning an int.
 */
namespace Jalmenex.General.Interfaces
{
    public interface IVisualObject
    {
        int BuildToMemory(IDataWriter stream, int address);
    }
}
