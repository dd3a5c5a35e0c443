/*
 * Reads component metadata for a given component type asynchronously, either from a zip stream or
 * from a plain stream.
 */
using System.IO;
using System.Threading.Tasks;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IMetaDataReader
{
    Task<ComponentMetaDataBase> ReadFromZipStreamAsync(Stream stream, ComponentTypesEnum componentType);

    Task<ComponentMetaDataBase> ReadFromStreamAsync(Stream stream, ComponentTypesEnum componentType);
}
