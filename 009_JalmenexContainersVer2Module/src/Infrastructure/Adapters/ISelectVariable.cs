/*
 * Picks a relay variable descriptor for a given parameter view model.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public interface ISelectVariable
    {
        IVariableDescriptor SelectByParameter(ParameterViewModel parameterViewModel);
    }
}
