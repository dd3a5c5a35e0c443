/*
 * Supplies data as streams: all targets, a firmware file by numeric id, and a module's targets by
 * id.
 */
using System.IO;
namespace Jalmenex.ExternalInterfaces
{
    public interface ISourceData
    {
        Stream[] GetTargets();
        Stream GetFileFirmware(ushort id);
        Stream[] GetTargetsModule(ushort id);
    }
    
}
