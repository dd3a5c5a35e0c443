using System;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Serialized among the device interfaces through the XmlArrayItem attributes on
    /// Series200System.
    /// </summary>
    [Serializable]
    public class LoraInterfaceDescription : BaseInterfaceDescription
    {
        /// <summary>
        /// Сетевой адрес
        /// </summary>
        public int NetAddress { get; set; }

        /// <summary>
        /// Начальный регистровый адрес по 3-4х байтовому адресу
        /// </summary>
        public int BaseRegisterAddress { get; set; }

        /// <summary>
        /// Начальный адрес буфера
        /// </summary>
        public int BufferStartAddress { get; set; }

        /// <summary>
        /// Stored as given; no check here ties it to BufferStartAddress.
        /// </summary>
        public int BufferMaxSize { get; set; }

        /// <summary>
        /// Поддерживает ли конфигурация лоры уведомления о перезагрузке модуля Лоры.
        /// </summary>
        public bool CanNotifyOnPowerLoss { get; set; }
    }
}
