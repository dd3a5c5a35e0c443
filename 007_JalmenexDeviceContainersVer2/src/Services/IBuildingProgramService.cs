using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Jalmenex.DeviceContainersVer2.Services
{
    /// <summary>
    /// Сборка программы устройства и её запись в устройство.
    /// </summary>
    public interface IBuildingProgramService
    {
        IEnumerable<DescriptionItem> LoadDescriptionItems(string fileName);

        IEnumerable<byte> SerializeDescription(IEnumerable<DescriptionItem> tags);

        Task<string> WriteDataToFileAsync(ICollection<byte> data, string fileName);

        Task<string> RunExecutableFileAsync(string executingFileName, string generatingFileName, string logFileName);

        Task<int> WriteProgramFileToDeviceAsync(string programFile, string comPortNumber, CancellationToken cancellationToken, Action<string> callback);
    }
}
