/*
 * Builds a device's structure parameters using a parameter factory supplied by the caller.
 */
using Jalmenex.General;
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces;
public interface IGetDeviceStructureParameters
{
    IEnumerable<IParameter> GetStructureParameters(IDeviceParameterFactory parameterFactory);
}
