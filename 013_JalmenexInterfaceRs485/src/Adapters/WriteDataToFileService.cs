/*
 * Writes a byte sequence to a path; FileMode.Create makes a new file or truncates an existing one
 * before writing.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Adapters;

namespace Jalmenex.InterfaceRs485.Adapters
{
    internal interface IWriteDataToFileService
    {
        Task Write(IEnumerable<byte> data, string fileName);
    }
}

namespace Jalmenex.InterfaceRs485.Details
{
    internal sealed class WriteDataToFileService : IWriteDataToFileService
    {
        public async Task Write(IEnumerable<byte> data, string fileName)
        {
            using var fileStream = new FileStream(fileName, FileMode.Create);
            // The sequence is fully materialized into an array before the copy starts.
            using var memory = new MemoryStream(data.ToArray());
            await memory.CopyToAsync(fileStream);
        }
    }
}
