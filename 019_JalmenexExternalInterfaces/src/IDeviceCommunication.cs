using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Интерфейс связи с устройством
    /// </summary>
    public interface IDeviceCommunication
    {
        /// <summary>
        /// Запись параметра
        /// </summary>
        /// <param name="parameter">Запись</param>
        void WriteParameter(IParameter parameter, string failureMessage);

        /// <summary>
        /// Отсылка команды перезагрузки модуля
        /// </summary>
        void SendLoadCmd(bool isChecking = false);

        /// <summary>
        /// Проверка значения параметра
        /// </summary>
        /// <param name="parameter">Сейчас не используется, т.к. отставим на будущее</param>
        /// <param name="values">Список допустимых значений</param>
        void CheckParameterValue(IParameter parameter, IEnumerable<string> values, string failureMessage);

        /// <summary>
        /// Открытие порта
        /// </summary>
        void OpenPort();

        /// <summary>
        /// Передача пакета данных
        /// </summary>
        /// <param name="dataSend">Список байт для передачи</param>
        /// <param name="dataReceive">Список байт для приема</param>
        /// <param name="endByte">Последний байт сообщения</param>
        /// <returns>True - передача выполнена успешно, иначе false</returns>
        bool Transmit(IEnumerable<byte> dataSend, out byte[] dataReceive, byte endByte);

        /// <summary>
        /// Returns false when the port could not be closed, instead of throwing.
        /// </summary>
        bool TryClosePort();

        /// <summary>
        /// Подтверждение версии загрузчика
        /// </summary>
        /// <param name="loaderDeviceVersion">Версия модуля</param>
        /// <param name="loaderVersion">Версия внешнего интерфейса</param>
        void CheckLoaderDeviceVersions(ushort loaderDeviceVersion, ushort loaderVersion);

        /// <summary>
        /// Clears received bytes so that earlier data is not read as the reply to the next
        /// transmit.
        /// </summary>
        void ResetInputBuffer();
    }
}
