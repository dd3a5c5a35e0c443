/*
 * Supplies the variable and device validators; ReplicateVariableService checks each clone's
 * register and name with the variable validator.
 */
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Validators;

namespace Jalmenex.InterfaceRs485;

public interface IValidatorChain
{
    BaseValidator<IRs485VariableInfo> GetVariableValidator();

    BaseValidator<IRs485DeviceInfo> GetDeviceValidator();
}
