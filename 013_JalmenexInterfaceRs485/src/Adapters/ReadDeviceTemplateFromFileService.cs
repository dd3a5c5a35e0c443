/*
 * Loads RS-485 device template files as raw bytes. Each named file must pass Zipper.IsZipped and
 * is then copied whole into memory, giving one byte array per file in input order.
 */
using System.Collections;
using System.IO.Compression;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Adapters;
using Jalmenex.InterfaceRs485.Models;

namespace Jalmenex.InterfaceRs485.Adapters
{
    internal interface IReadDeviceTemplateFromFileService
    {
        Task<IEnumerable<byte[]>> Read(string[] fileNames);
    }
}

namespace Jalmenex.InterfaceRs485.Details
{
    internal sealed class ReadDeviceTemplateFromFileService : IReadDeviceTemplateFromFileService
    {
        public async Task<IEnumerable<byte[]>> Read(string[] fileNames)
        {
            var result = new List<byte[]>();

            // Files are read one after another, so the output keeps the order of fileNames, and
            // the first failing file stops the whole read.
            foreach (var fileName in fileNames)
                result.Add((await ReadTemplatesFromFile(fileName)).ToArray());

            return result.ToList();
        }

        internal static async Task<byte[]> ReadTemplatesFromFile(string fileName)
        {
            // The check comes before the file is opened, so a file that is not a zip fails without
            // being read.
            if (!Zipper.IsZipped(fileName))
                throw new InvalidOperationException();

            using var sourceFileStream = File.OpenRead(fileName);
            using var memory = new MemoryStream();
            await sourceFileStream.CopyToAsync(memory);

            return memory.ToArray();
        }
    }
}
