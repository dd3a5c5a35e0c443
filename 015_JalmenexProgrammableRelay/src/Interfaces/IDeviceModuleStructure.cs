/*
 * Exposes a module's HardwareDev string, status variable descriptor and slot number as read-only
 * values.
 */
namespace Jalmenex.ProgrammableRelay.Interfaces {
    public interface IDeviceModuleStructure {
        string HardwareDev { get; }
        IVariableDescriptor StatusVariable { get; }
        uint SlotNumber { get; }
    }
}
