using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Интерфейс загрузки конфигурации в устройство
    /// </summary>
    public interface IConfigurationLoader
    {
        /// <summary>
        /// valueProgress is passed by ref so the loader can report progress to the caller while it
        /// runs; the token lets the caller stop the load.
        /// </summary>
        void Load(
            ref int valueProgress,
            IDeviceCommunication deviceCommunication,
            CancellationToken cancellationToken);
        
        /// <summary>
        /// Same contract as Load, except that the protection parameter is not loaded.
        /// </summary>
        void LoadWithoutProtectionParameter(
            ref int valueProgress,
            IDeviceCommunication deviceCommunication,
            CancellationToken cancellationToken);

        /// <summary>
        /// Total number of parameters, which gives the scale for valueProgress.
        /// </summary>
        int GetParametersCount();

        /// <summary>
        /// Сохранение образца прошивки в файл
        /// </summary>
        /// <param name="framesStream">поток для сохранения файла образца</param>
        /// <param name="deviceCommunication">интерфейс связи с устройством</param>
        /// <param name="errorStreamOut">вывод информации об ошибках</param>
        /// <returns>True - в случае успешного завершения, False - в противном случае</returns>
        bool StoreToDevice(Stream framesStream, IDeviceCommunication deviceCommunication,
            Jalmenex.ExternalInterfaces.Interfaces.IMessageStreamOut errorStreamOut);
    }

    /// <summary>
    /// Предоставляет список конфигурационных параметров
    /// </summary>
    public interface IConfigurationParameters
    {
        /// <summary>
        /// Returns the parameters a configuration exposes.
        /// </summary>
        IEnumerable<IParameter> GetConfigurationParameters();
        /// <summary>
        /// Checks the parameters against the device through the given communication channel.
        /// </summary>
        void ValidateParameters(IDeviceCommunication deviceCommunication);
    }
}
