/*
 * Writes a string value to a named property of a container parameter identified by id.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IUpdateStoreModelService
{
    void Update(string containerName, int parameterUId, string propertyName, string value);
}
