/*
 * Abstract model of one RS-485 interface slot that holds its serial settings (mode, protocol,
 * speed, stop bits, parity, data bits, timeout) and a modified flag. A new instance gets a fresh
 * id and copies the serial settings from the default model that DefaultInterfaceModelProxy returns
 * for the host. A snapshot instance restores every stored value, including id and flag. Public
 * setters mark the model modified, and the Mode setter lets ModeChanging handlers veto a change
 * before ModeChanged fires. Subclasses supply UI nodes, child models, parameters and device
 * models, and GetDeviceInfos reads Modbus devices from those children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.InterfaceRs485.Helper;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;
using IModbusDeviceInfo = Jalmenex.ProgrammableRelay.IModbusDeviceInfo;
using static Jalmenex.ProgrammableRelay.ModbusDefinitions;
using Jalmenex.General;

namespace Jalmenex.InterfaceRs485.Models
{
    [Serializable]
    public abstract class BaseInterfaceRs485Model : IModelInfo, IRs485InterfaceInfo, IModbusProtocolInterfaceInfo
    {
        public abstract string Comment { get; set; }

        public abstract string Description { get; }

        public abstract IModelInfo ParentModelInfo { get; }

        protected const string PropertySpeedName = "Speed";
        protected const string PropertyStopBitsName = "StopBitsCount";
        internal const string PropertyModeName = "Mode";

        protected const string PropertyParityName = "Parity";

        protected const string PropertyDataBitsName = "DataBits";

        protected const string PropertyTimeOutName = "TimeOut";

        protected const string PropertyProtocolName = "Protocol";

        protected Rs485Protocol _protocol;

        /// <summary>
        /// Defaults to 115200 baud unless a default model or snapshot overrides it.
        /// </summary>
        protected Rs485Speed _speed = Rs485Speed.Sp115200;

        protected Rs485StopBitsCount _stopBitsCount;

        protected Rs485Parity _parity;

        protected Rs485DataBits _dataBits = Rs485DataBits.Bits_8;

        /// <summary>
        /// Starts at 10 for a new model with no default model to copy from.
        /// </summary>
        protected uint _timeout = 10;
        protected bool _isModified;

        /// <summary>
        /// Left out of serialization, so it is null after deserialization until OnDeserialized
        /// recreates it.
        /// </summary>
        [NonSerialized]
        protected List<ParameterValueBaseConverter>? _parameterValueConverters;
        protected uint _slotNumber;
        protected Rs485Mode _mode;

        /// <summary>
        /// A negative slotNumber wraps to a large uint in an unchecked context. The id is always
        /// new here.
        /// </summary>
        protected BaseInterfaceRs485Model(int slotNumber, IModuleInterfaceHost host)
        {
            UniqueId = Guid.NewGuid();
            _slotNumber = (uint)slotNumber;

            _parameterValueConverters = new List<ParameterValueBaseConverter>();

            // CopyFrom calls the abstract ConcreteCopyFrom, which runs before the derived
            // constructor body. Derived state it reads or writes must not depend on that body.
            BaseInterfaceRs485Model? defaultModel = DefaultInterfaceModelProxy.GetDefaultModel(host);
            if (defaultModel != null)
                CopyFrom(defaultModel);
        }

        /// <summary>
        /// Unlike the host constructor, this restores mode, slot, id and the modified flag exactly
        /// as stored, and consults no default model.
        /// </summary>
        protected BaseInterfaceRs485Model(Rs485InterfaceSnapshot snapshot)
        {
            UniqueId = snapshot.UniqueId;
            _slotNumber = snapshot.SlotNumber;
            _mode = snapshot.Rs485Mode;
            _protocol = snapshot.Protocol;
            _speed = snapshot.Speed;
            _stopBitsCount = snapshot.StopBitCount;
            _parity = snapshot.Parity;
            _dataBits = snapshot.DataBits;
            _timeout = snapshot.Timeout;
            _isModified = snapshot.IsModified;

            _parameterValueConverters = new List<ParameterValueBaseConverter>();
        }

        /// <summary>
        /// Handlers are not serialized, so a deserialized model has no subscribers until they
        /// attach again.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ActionEventArgs<Rs485Mode>>? ModeChanging;
        [field: NonSerialized]
        public event EventHandler? ModeChanged;

        /// <config conversion="True"/>
        [field: OptionalField]
        public Guid UniqueId { get; private set; }

        public int SlotNumber
        {
            get => (int)_slotNumber;
            // Any assignment marks the model modified, even an unchanged value. The explicit
            // IModbusProtocolInterfaceInfo.SlotNumber setter does not.
            set
            {
                _slotNumber = (uint)value;
                _isModified = true;
            }
        }
        /// <config conversion="True"/>
        public Rs485Mode Mode
        {
            get => _mode;
            set
            {
                // Assigning the current mode is a no-op, so no events fire and the modified flag
                // stays as it is.
                if (_mode == value)
                    return;

                // A handler that sets Canceled leaves the mode and flag untouched and suppresses
                // ModeChanged.
                if (ModeChanging is { } modeChanging)
                {
                    var args = new ActionEventArgs<Rs485Mode>(value);
                    modeChanging(this, args);
                    if (args.Canceled)
                        return;
                }

                _mode = value;
                _isModified = true;
                // Subscribers receive null event args and must read Mode from the sender.
                ModeChanged?.Invoke(this, null);
            }
        }
        /// <config conversion="True"/>
        public Rs485Protocol Protocol
        {
            get => _protocol;
            // This setter and those below mark the model modified on every assignment, with no
            // equality check.
            set
            {
                _protocol = value;
                _isModified = true;
            }
        }
        /// <config conversion="True"/>
        public Rs485Speed Speed
        {
            get => _speed;
            set
            {
                _speed = value;
                _isModified = true;
            }
        }
        /// <config conversion="True"/>
        public Rs485StopBitsCount StopBitsCount
        {
            get => _stopBitsCount;
            set
            {
                _stopBitsCount = value;
                _isModified = true;
            }
        }
        /// <config conversion="True"/>
        public Rs485Parity Parity
        {
            get => _parity;
            set
            {
                _parity = value;
                _isModified = true;
            }
        }
        /// <config conversion="True"/>
        public Rs485DataBits DataBits
        {
            get => _dataBits;
            set
            {
                _dataBits = value;
                _isModified = true;
            }
        }
        /// <config conversion="True"/>
        public uint TimeOut
        {
            get => _timeout;
            set
            {
                _timeout = value;
                _isModified = true;
            }
        }

        /// <summary>
        /// Only setters raise the flag, and callers can clear it here.
        /// </summary>
        public bool IsModified
        {
            get => _isModified;
            set => _isModified = value;
        }


        internal List<ParameterValueBaseConverter>? ParameterValueConverters => _parameterValueConverters;

        protected abstract void ConcreteCopyFrom(BaseInterfaceRs485Model other);

        /// <summary>
        /// Copies the six serial settings only; mode, slot number and UniqueId keep this instance's
        /// values. Subclass state is copied afterwards.
        /// </summary>
        private void CopyFrom(BaseInterfaceRs485Model other)
        {
            _protocol = other._protocol;
            _speed = other._speed;
            _stopBitsCount = other._stopBitsCount;
            _parity = other._parity;
            _dataBits = other._dataBits;
            _timeout = other._timeout;

            ConcreteCopyFrom(other);
        }

        /// <summary>
        /// Создает узлы и элементы пользовательского его представления.
        /// </summary>
        public abstract INodeContainer CreateNodeContainer(IModuleHost host);
        /// <summary>
        /// Возвращает дочерние модели.
        /// </summary>
        public abstract IList<IModelInfo> GetModelChildren();

        /// <summary>
        /// Получение списка параметров модели.
        /// </summary>
        /// <param name="parameterFactory">Фабрика параметров для создания параметров.</param>
        public abstract IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);

        internal abstract BaseRs485DeviceModel CreateDeviceModel(string deviceName,
            INodeContainerFactory deviceNodeContainerFactory);

        internal abstract BaseRs485DeviceModel
            CreateDeviceModel(BaseRs485DeviceModel template, INodeContainerFactory deviceNodeContainerFactory);

        [OnDeserialized]
        [Obsolete]
        private void OnDeserialized(StreamingContext context)
        {
            _parameterValueConverters = new List<ParameterValueBaseConverter>();

            // UniqueId is an optional field, so data stored without it deserializes as an empty
            // Guid and gets a new id here.
            if (UniqueId == default)
            {
                UniqueId = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Defaults to the whole Modbus register space (start 0, count 65535). Only in MasterModbus
        /// mode with a MasterDevices_Settings storage description does the first modbusValues entry
        /// win: AddressRegister "100" with Count 20 gives start 100, count 20. A non-numeric
        /// address makes int.Parse throw, as does an empty modbusValues list.
        /// </summary>
        internal void GetRegisterRange(DeviceDescription deviceDescription, out int startRegister, out int registerCount)
        {
            startRegister = 0;
            registerCount = ushort.MaxValue;

            if (_mode == Rs485Mode.MasterModbus &&
                deviceDescription.Architecture.StorageDescriptions.Find(item => item.StorageType ==
                    StorageType.MasterDevices_Settings) is { } storageDescription)
            {
                startRegister = int.Parse(storageDescription.modbusValues[0].AddressRegister);
                registerCount = storageDescription.modbusValues[0].Count;
            }
        }

        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            // Always yields an empty sequence.
            yield break;
        }

        public override string ToString()
        {
            // Ports are numbered from one, so slot 0 is shown as the interface name followed by 1.
            uint portNumber = _slotNumber + 1;
            return $"{Resources.InterfaceName}{portNumber}";
        }

        ModbusMode IModbusProtocolInterfaceInfo.ModbusMode
        {
            get
            {
                // Only Off and MasterModbus have a Modbus equivalent. Any other Rs485Mode value
                // throws ArgumentOutOfRangeException.
                switch (_mode)
                {
                    case Rs485Mode.Off:
                        return ModbusMode.Off;
                    case Rs485Mode.MasterModbus:
                        return ModbusMode.MasterModbus;
                }

                throw new System.ArgumentOutOfRangeException();
            }
        }

        int IModbusProtocolInterfaceInfo.SlotNumber
        {
            get => (int)_slotNumber;
            // Unlike the public SlotNumber setter, this one leaves _isModified unchanged.
            set => _slotNumber = (uint)value;
        }

        public IReadOnlyList<IModbusDeviceInfo> GetDeviceInfos()
        {
            // Keeps only the children that implement IModbusDeviceInfo and copies them into an
            // array, so later child changes are not reflected.
            return GetModelChildren().OfType<IModbusDeviceInfo>().ToArray();
        }

        public InterfaceType InterfaceType => InterfaceType.RS485;
    }
}
