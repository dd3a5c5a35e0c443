/*
 * Builds a module's BaseModuleParameters from its input and output parameters with a generator
 * facade.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.LowLevelStructures;
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleParametersFactory
    {
        BaseModuleParameters CreateModuleParameters(
            IEnumerable<IParameter> inputParameters,
            IEnumerable<IParameter> outputParameters,
            IGeneratorFacade generatorFacade);
    }
}
