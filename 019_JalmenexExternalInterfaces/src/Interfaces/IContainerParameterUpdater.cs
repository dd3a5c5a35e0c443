/*
 * Updates a parameter by id on a specific device instance and returns a validation result.
 */
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IContainerParameterUpdater
{
    ValidationResult Update(object value, int parameterId, Guid deviceInstanceUId);

}
