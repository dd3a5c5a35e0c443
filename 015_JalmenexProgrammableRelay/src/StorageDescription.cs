/*
 * Holds the serializable write settings for one variable: address, size, a reversed flag, storage
 * type, a start offset and a list of Modbus targets serialized as ModbusValues. GetRegisterRange
 * derives a register span from the first Modbus entry only.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Jalmenex.ProgrammableRelay
{

    /// <summary>
    /// Класс для хранения описания настроек записи в память переменной.
    /// Используется при конфигурировании инструментом. В логике контроллера не используйте его. 
    /// </summary>
    [System.Serializable]
    public class StorageDescription
    {
        public int Address
        {
            get => address;
            set => address = value;
        }

        public int Size
        {
            get => size;
            set => size = value;
        }

        public bool Reversed
        {
            get => reversed;
            set => reversed = value;
        }

        public StorageType StorageType
        {
            get => storageType;
            set => storageType = value;
        }

        public int StartAddressOffset
        {
            get { return _startAddressOffset; }
            set { _startAddressOffset = value; }
        }

        private int address;
        private int size;
        private bool reversed;

        /// <summary>
        /// Запись в шины Modbus
        /// </summary>
        [XmlArray("ModbusValues")]
        public List<AddressOutside> modbusValues;

        /// <summary>
        /// Storage type stays None until it is set explicitly.
        /// </summary>
        private StorageType storageType = StorageType.None;
        private int _startAddressOffset;

        /// <summary>
        /// Создает экземпляр, не делая инициализации
        /// </summary>
        /// Используется при десериализации описания устройства.
        internal StorageDescription()
        {
            modbusValues = new List<AddressOutside>();
        }

        public StorageDescription(IEnumerable<AddressOutside> addressOutsides)
        {
            // The incoming entries are copied into a new list, so later changes to the source
            // sequence are not seen here.
            modbusValues = new List<AddressOutside>(addressOutsides);
        }

        public bool GetRegisterRange(out int startRegister, out int countRegisters)
        {
            // An empty list gives false with both outputs set to -1.
            if (modbusValues.Count == 0)
            {
                startRegister = -1;
                countRegisters = -1;
                return false;
            }

            var item = modbusValues[0];
            // AddressRegister is a string and is parsed here; a non-numeric value throws
            // FormatException. An entry "100" with Count 2 yields start 100, count 2, and later
            // entries are ignored.
            startRegister = int.Parse(item.AddressRegister);
            countRegisters = item.Count;
            return true;
        }

        public override string ToString()
        {
            return $"StorageType={storageType}, Address={address}, Size={size}";
        }
    }
}
