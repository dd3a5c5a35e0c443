/*
 * Wraps each modbus device description in a ModbusDeviceInfo and lays out the master record
 * together with its device records. Analyze simply forwards to every device. Build reserves
 * aligned space for the master record and the device list, writes the master record, and builds
 * each device into a memory buffer. It then writes the device list and finally appends the
 * buffered device data. The result is an output order of master record, device list, device data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures
{
    /// <summary>
    /// Информация обо всех подключенных modbus модулях к мастеру.
    /// </summary>
    public sealed class MasterModbusInfo
    {
        /// <summary>
        /// Задержка в мсек с которой мастер начинает опрашивать устройства
        /// </summary>
        private ushort _delay;

        /// <summary>
        /// режим работы Modbus 
        /// </summary>
        private byte _modbusMode;

        /// <summary>
        /// Количество устройств
        /// </summary>
        private byte _deviceCount;

        /// <summary>
        /// Адрес информации для устройств.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        private int _addressDeviceArray;
        [BingoIgnoreField]
        readonly List<ModbusDeviceInfo> _deviceInfos;
        /// <summary>
        /// Exposed through SlotNumber; Build does not read it.
        /// </summary>
        [BingoIgnoreField]
        private int _slotNumber;
        [BingoIgnoreField]
        private readonly IGeneratorFacade _generatorFacade;

        public int SlotNumber
        {
            get
            {
                return _slotNumber;
            }
            set
            {
                _slotNumber = value;
            }
        }


        public MasterModbusInfo(IEnumerable<IModbusDeviceInfo> deviceInfos, IVariableSource managerVariables, IGeneratorFacade generatorFacade, CompositeGenerator compositeGenerator, CreateModbusRequestService createModbusRequestService)
        {
            if (managerVariables == null)
                throw new ArgumentNullException(nameof(managerVariables));
            if (generatorFacade == null)
            {
                throw new ArgumentNullException("generatorFacade");
            }
            this._generatorFacade = generatorFacade;
            // A null deviceInfos fails inside Select. compositeGenerator and
            // createModbusRequestService are passed to each device unchecked.
            this._deviceInfos = deviceInfos.Select(item=>new ModbusDeviceInfo(item,managerVariables,generatorFacade,compositeGenerator,createModbusRequestService)).ToList();
            // The count is cut to a byte, so 256 devices would be stored as 0.
            this._deviceCount = (byte)this._deviceInfos.Count;
        }

        /// <summary>
        /// Analyzes the specified builder facade.
        /// </summary>
        /// <param name="builderFacade">The builder facade.</param>
        public void Analyze(ISeries200BuilderFacade builderFacade)
        {
            foreach (var modbusDeviceInfo in _deviceInfos)
            {
                modbusDeviceInfo.Analyze(builderFacade);
            }
        }
        /// <summary>
        /// Build.
        /// </summary>
        internal void Build(Stream stream, ref int address, ProgramCode program)
        {
            Bingo bingo = _generatorFacade.CreateBingo(stream);
            int alignment = _generatorFacade.Architecture.Alignment;
            // The first allocation's result is discarded. Both calls get address by ref, so the
            // device array is placed after this record.
            bingo.AllocateObject(this,ref address,alignment);
            // The returned position becomes the pointer written into this record on the next line.
            this._addressDeviceArray = bingo.AllocateObject(this._deviceInfos, ref address, alignment);
            bingo.Write(this);
            // Devices are built into a separate buffer so that the device list can be written to
            // the stream ahead of their data. All of them share one address counter, which keeps
            // their data after the allocated array.
            using (var memoryStream = new MemoryStream())
            {
                foreach (var deviceInfo in _deviceInfos)
                {
                    deviceInfo.Build(memoryStream, ref address, program);
                }
                bingo.Write(_deviceInfos);
                memoryStream.WriteTo(stream);
            }
        }
    }
}
