/*
 * Builds one device module record: slot address, function, 8-byte hardware and version fields, and
 * pointers to a description text and a status variable. The constructor takes the hardware text
 * and slot number from the module model. Analyze must run before Build so that Build can look up
 * the status variable's address in the composite generator's global variable dictionary. Build
 * then writes the description bytes, followed by the record itself, through a Bingo over the given
 * stream. It advances the caller's address by everything written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay.LowLevelStructures
{
    /// <summary>
    /// Описание устройства.
    /// </summary>
    public sealed class DeviceModuleStructure : IDeviceModuleInfo
    {
        /// <summary>
        /// Адрес устройства.
        /// </summary>
        uint _address;

        /// <summary>
        /// Function устройства.
        /// </summary>
        uint _function;

        /// <summary>
        /// Hardware устройства.
        /// </summary>
        byte[] _dev;

        /// <summary>
        /// Версия прошивки устройства.
        /// </summary>
        byte[] _ver;

        /// <summary>
        /// Адрес строки с сообщением.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        int _description;

        /// <summary>
        /// Адрес переменной статуса.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        int _module_status;
        /// <summary>
        /// Supplies the hardware text and slot number in the constructor, and the status variable
        /// in Analyze.
        /// </summary>
        [BingoIgnoreField]
        private readonly IDeviceModuleModel _deviceModuleInfo;
        [BingoIgnoreField]
        private readonly IGeneratorFacade _generatorFacade;
        [BingoIgnoreField]
        private readonly Encoding _encoding;
        [BingoIgnoreField]
        private readonly CompositeGenerator _compositeGenerator;
        /// <summary>
        /// Stays null until Analyze runs. While it is null, Build leaves _module_status at its
        /// current value, 0 for a fresh object.
        /// </summary>
        [BingoIgnoreField]
        private IRealVariable _statusVariable;

        [BingoIgnoreField]
        private string _verAsString;
        [BingoIgnoreField]
        private string _descriptionAsString;

        public IList<byte> VerValue
        {
            get
            {
                return _ver;
            }
            set
            {
                // A null value fails here on Count. More than 8 bytes is rejected before _ver is
                // touched.
                if(value.Count>8)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                // Only _ver changes here, so VerAsString keeps its last text.
                _ver = value.ComplementBytes(8).ToArray();
            }
        }

        public string DescriptionAsString
        {
            get
            {
                return _descriptionAsString;
            }
            set
            {
                _descriptionAsString = value;
            }
        }

        public string VerAsString
        {
            get
            {
                return _verAsString;
            }
            set
            {
                _verAsString = value;
                // The version text is cut to 8 encoded bytes and padded out to 8 by
                // ComplementBytes, so _ver always stays 8 bytes long.
                _ver = _encoding.GetBytes(value).Take(8).ToArray().ComplementBytes(8).ToArray();
            }
        }

        public uint Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        public uint Function
        {
            get
            {
                return _function;
            }
            set
            {
                _function = value;
            }
        }

        public DeviceModuleStructure(IDeviceModuleModel deviceModuleInfo, IGeneratorFacade generatorFacade, Encoding encoding, CompositeGenerator compositeGenerator)
        {
            if (deviceModuleInfo == null)
            {
                throw new ArgumentNullException("deviceModuleInfo");
            }
            if (generatorFacade == null)
            {
                throw new ArgumentNullException("generatorFacade");
            }
            if (encoding == null)
            {
                throw new ArgumentNullException("encoding");
            }
            if (compositeGenerator == null)
            {
                throw new ArgumentNullException("compositeGenerator");
            }
            this._deviceModuleInfo = deviceModuleInfo;
            this._generatorFacade = generatorFacade;
            this._encoding = encoding;
            _compositeGenerator = compositeGenerator;
            // Hardware text is copied into a zeroed 8-byte buffer, so shorter text leaves trailing
            // zeros. Text longer than 8 encoded bytes makes ConstrainedCopy throw
            // ArgumentException.
            this._dev = new byte[8];
            var devBytes = encoding.GetBytes(deviceModuleInfo.HardwareDev);
            Array.ConstrainedCopy(devBytes, 0, this._dev, 0, devBytes.Length);
            this._ver = new byte[8];
            // The address starts as the slot number; the Address setter can replace it later.
            this._address = deviceModuleInfo.SlotNumber;
        }
        
        /// <summary>
        /// Must be called before Build for _module_status to receive the status variable's global
        /// buffer address.
        /// </summary>
        public void Analyze(ISeries200BuilderFacade builderFacade)
        {
            _statusVariable = this._deviceModuleInfo.GetStatusRealVariable(builderFacade);
        }

        internal void Build(Stream stream, ref int address, ProgramCode program)
        {
            // A fresh Bingo is created over the caller's stream on every call.
            Bingo bingo = _generatorFacade.CreateBingo(stream);
            if (_statusVariable != null)
            {
                _module_status = _compositeGenerator.GlobalVariableDictionary.GetAddressInGlobalBuffer(
                    _statusVariable);
            }
            long beginPosition = bingo.Position;
            // The description text is written before the structure, and its pointer is the address
            // where the text starts: Write aligns the text and returns its position. It is written
            // with no terminator and no padding after it.
            if (string.IsNullOrEmpty(_descriptionAsString) == false)
            {
                var bytes = _encoding.GetBytes(_descriptionAsString);
                // The pointer is the caller's address plus the text's distance from the start. For
                // example, address 256, begin position 10 and a write returning 12 give
                // _description = 258. With empty text, _description keeps its previous value.
                _description = address + (int)(bingo.Write(bytes) - beginPosition);
            }

            bingo.Write(this);
            // The address moves past the text and the record together. For example, 30 bytes
            // written moves it from 256 to 286.
            address += (int)(bingo.Position - beginPosition);
        }
    }
}
