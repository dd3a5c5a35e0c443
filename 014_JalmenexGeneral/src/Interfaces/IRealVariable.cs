/*
 * Variable with an id, address and size whose simulated value can be set from bytes, a typed
 * primitive or a string.
 */
namespace Jalmenex.General.Interfaces
{
    public interface IRealVariable
    {
        int Id { get; }

        int Address { get; }

        object ValueSimulator { get; }

        int GetSize();

        void SetSimulationValue(byte[] newValue);

        void SetSimulationValue<TPrimitive>(TPrimitive newValue);

        void SetSimulationValue(string newValue);
    }
}
