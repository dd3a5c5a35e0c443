/*
 * Device module: hardware dev code, status descriptor, slot number, and its status variable
 * resolved through a builder facade.
 */
namespace Jalmenex.ProgrammableRelay.Interfaces
{
    public interface IDeviceModuleModel
    {
        string HardwareDev { get; }

        IVariableDescriptor StatusVariableDescriptor { get; }

        uint SlotNumber { get; }

        Jalmenex.General.Interfaces.IRealVariable GetStatusRealVariable(ISeries200BuilderFacade builderFacade);
    }
}
