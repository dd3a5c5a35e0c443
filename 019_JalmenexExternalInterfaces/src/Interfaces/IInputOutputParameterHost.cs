/*
 * Module host that shows messages and describes a device, and lists the container parameter
 * descriptions belonging to an input/output description.
 */
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IInputOutputParameterHost : IModuleHost, IShowingMessage, IDeviceDescriptor
{
    IEnumerable<IContainerInputOutputParameterDescription> GetInOutContainerParameterDescriptions(InputOutputDescription description);
}
