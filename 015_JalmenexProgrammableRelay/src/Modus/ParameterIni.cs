using System;

namespace Jalmenex.ProgrammableRelay.Modus
{
    /// <summary>
    /// Описывает параметры для инициализации внешних модулей.
    /// </summary>
    [Serializable]
    public class ParameterIni
    {
        /// <summary>
        /// Создает объект <see cref="ParameterIni"/>.
        /// </summary>
        public ParameterIni()
        {
        }

        /// <summary>
        /// Создает объект <see cref="ParameterIni"/>.
        /// </summary>
        /// <param name="numberModule">Номер модуля в системе.</param>
        /// <param name="info">Информация о модуле с параметрами.</param>
        public ParameterIni(Byte numberModule, ParameterInfo info)
        {
            module = numberModule;
            // The address is cut to 16 bits, so addresses above 65535 wrap around.
            address = (UInt16)info.Address;
            // A 4-byte buffer is assumed. Every converter in ParameterInfo produces int, uint or
            // float, so this holds even for 2-byte parameters; Size says how many bytes actually
            // count.
            data = BitConverter.ToUInt32(info.GetValueAsBinary(), 0);
            // Size comes from SizeData, which is 2 or 4, not from the length of the buffer.
            size = info.SizeData;
        }

        /// <summary>
        /// Получает номер модуля в системе.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Byte NumberModule
        {
            get { return module; }
            set { module = value; }
        }

        /// <summary>
        /// Получает или задает значение параметра.
        /// </summary>
        public UInt32 Data
        {
            get { return data; }
            set { data = value; }
        }

        /// <summary>
        /// Получает или задает адрес параметра.
        /// </summary>
        public UInt16 Address
        {
            get { return address; }
            set { address = value; }
        }

        /// <summary>
        /// Получает или задает размер параметра.
        /// </summary>
        public Byte Size
        {
            get { return size; }
            set { size = value; }
        }

        /// <summary>
        /// Значение параметра.
        /// </summary>
        UInt32 data;

        /// <summary>
        /// Адрес параметра.
        /// </summary>
        UInt16 address;

        /// <summary>
        /// Номер модуля в системе.
        /// </summary>
        Byte module;

        /// <summary>
        /// Размер параметра.
        /// </summary>
        Byte size;
    }
}
