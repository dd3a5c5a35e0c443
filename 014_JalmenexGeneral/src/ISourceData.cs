/*
 * Source of streams: target and module-target sequences, firmware by numeric id, and named
 * resources.
 */
using System.Collections.Generic;
using System.IO;

namespace Jalmenex.General
{
    public interface ISourceData
    {
        IEnumerable<Stream> GetTargets();

        Stream GetFileFirmware(ushort id);

        IEnumerable<Stream> GetModuleTargets();

        Stream GetResource(string resource);
    }
}
