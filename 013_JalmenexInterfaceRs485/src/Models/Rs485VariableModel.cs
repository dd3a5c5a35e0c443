/*
 * Models one variable that an RS-485 device reads or writes over Modbus. It holds the variable's
 * name, type, register and bit, the read and write function codes, a register count, and three
 * optional links to other variables that start a read, start a write or receive the read/write
 * status. Every edit raises ProjectModifiedEvent. Name and type changes also raise slave- or
 * remote-specific events, chosen by the parent device's mode. Each link setter moves this
 * variable's back-reference from the old descriptor to the new one. Snapshots save the state, and
 * FromSnapshot restores it by raising discovery events that carry the Guids to resolve later.
 */
using Jalmenex.General;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.DomainEvents;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Events;
using IVariableDescriptorContainer = Jalmenex.ProgrammableRelay.IVariableDescriptorContainer;
using System;
using System.Collections.Generic;

namespace Jalmenex.InterfaceRs485.Models
{
    [System.Serializable]
    public sealed class Rs485VariableModel : IRs485VariableInfo, IVariableDescriptorContainer, IModbusDeviceVariable, IModbusVariableInfo
    {
        /// <summary>
        /// New variables start as coils on register 1 with the default name from resources.
        /// </summary>
        private string _name = Resources.VariableDefaultName;
        private uint _register = 1;
        private Rs485ReadFunction _readFunction = Rs485ReadFunction.Coil;
        private Rs485WriteFunction _writeFunction = Rs485WriteFunction.SingleCoil;
        /// <summary>
        /// These names are the keys used for back-references on descriptors and the accepted values
        /// for SetVariableDescriptor, so renaming a property changes the stored keys.
        /// </summary>
        private const string PropertyStartReadingVariableName = nameof(StartReadingVariableDescriptor);
        private const string PropertyStartWritingVariableName = nameof(StartWritingVariableDescriptor);
        private const string PropertyRwStatusVariableName = nameof(RwStatusVariableDescriptor);
        private Guid _guid;
        private VariableType _type;
        private uint _bit;
        private IVariableDescriptor _startReadingVariableDescriptor;
        private IVariableDescriptor _startWritingVariableDescriptor;
        private IVariableDescriptor _rwStatusVariableDescriptor;
        private string _comment;
        private BaseRs485DeviceModel _parentModelInfo;
        /// <summary>
        /// Starts as true. A snapshot can restore it as null, which the public property then
        /// reports as false.
        /// </summary>
        private bool? _writedVariableToChanged = true;
        /// <summary>
        /// Slave devices use a network register count; master devices use a remote count, which can
        /// be changed for long (UserType3) variables.
        /// </summary>
        private BaseVariableRegisterCount _registerCount;

        /// <summary>
        /// Guid.Empty stands for "no parent device" in snapshots.
        /// </summary>
        public Guid DeviceUniqueId => _parentModelInfo?.UniqueId ?? Guid.Empty;

        public bool WritedVariableToChanged { get { return _writedVariableToChanged.GetValueOrDefault(); } set { _writedVariableToChanged = value; } }

        public Guid VariableId
        {
            get
            {
                return _guid;
            }

            set
            {
                _guid = value;
            }
        }

        
        /// <summary>
        /// Renaming to an equal string (current-culture comparison) does nothing and raises no
        /// events. Otherwise the project is marked modified and, if there is a parent, a slave or
        /// remote rename event is raised. The remote event gets VariableId for both of its
        /// identifiers.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.CurrentCulture))
                {
                    return;
                }

                _name = value;
                FireModified();

                if (_parentModelInfo == null)
                {
                    return;
                }
                if (_parentModelInfo.Mode == Rs485Mode.Slave)
                {
                    DomainEvents.Raise(new VariableNameChangedEvent(VariableId));
                }
                else
                {
                    DomainEvents.Raise(new RemoteVariableNameChangedEvent(VariableId, VariableId));
                }
            }
        }

        /// <summary>
        /// Changing the type resets the bit number to 0, because a bit index chosen for the old
        /// type may not fit the new one. The old and new types go out in the mode-specific event.
        /// </summary>
        public VariableType Type
        {
            get { return _type; }
            set
            {
                if (_type == value)
                {
                    return;
                }

                var oldValue = _type;
                _type = value;
                _bit = 0;

                FireModified();

                if (_parentModelInfo == null)
                {
                    return;
                }
                if (_parentModelInfo.Mode == Rs485Mode.Slave)
                {
                    DomainEvents.Raise(new VariableTypeChangedEvent(oldValue, value, VariableId));
                }
                else
                {
                    DomainEvents.Raise(new RemoteVariableTypeChangedEvent(VariableId, VariableId, oldValue, value));
                }
            }
        }

        /// <summary>
        /// Register, Bit, ReadFunction, WriteFunction and Comment raise ProjectModifiedEvent on
        /// every set, even when the value is unchanged.
        /// </summary>
        public uint Register
        {
            get { return _register; }
            set
            {
                _register = value;
                FireModified();
            }
        }

        public uint Bit
        {
            get { return _bit; }
            set
            {
                _bit = value;
                FireModified();
            }
        }

        public Rs485ReadFunction ReadFunction
        {
            get { return _readFunction; }
            set
            {
                _readFunction = value;
                FireModified();
            }
        }

        public Rs485WriteFunction WriteFunction
        {
            get { return _writeFunction; }
            set
            {
                _writeFunction = value;
                FireModified();
            }
        }

        public IVariableDescriptor StartReadingVariableDescriptor
        {
            get { return _startReadingVariableDescriptor; }

            set
            {
                SetStartReadingVariableDescriptor(value);
            }
        }

        /// <summary>
        /// Setting the same instance again is a no-op. Otherwise the back-reference is removed from
        /// the old descriptor before the field changes, then added to the new one. This keeps each
        /// descriptor's reference list in step with the fields. Passing null just removes the link.
        /// </summary>
        private void SetStartReadingVariableDescriptor(IVariableDescriptor value)
        {
            if (ReferenceEquals(_startReadingVariableDescriptor, value))
            {
                return;
            }

            _startReadingVariableDescriptor?.RemoveVariableReferenceByPropertyName(this, PropertyStartReadingVariableName);
            _startReadingVariableDescriptor = value;

            _startReadingVariableDescriptor?.AddVariableReference(CreateVariableReference(PropertyStartReadingVariableName, ReferenceAction.Read));
        }

        public IVariableDescriptor StartWritingVariableDescriptor
        {
            get { return _startWritingVariableDescriptor; }
            set
            {
                SetStartWritingVariableDescriptor(value);
            }
        }
        private void SetStartWritingVariableDescriptor(IVariableDescriptor value)
        {
            if (ReferenceEquals(_startWritingVariableDescriptor, value))
            {
                return;
            }

            _startWritingVariableDescriptor?.RemoveVariableReferenceByPropertyName(this, PropertyStartWritingVariableName);
            _startWritingVariableDescriptor = value;

            // The start-writing link is registered with ReferenceAction.Read, the same direction
            // as the start-reading link.
            _startWritingVariableDescriptor?.AddVariableReference(CreateVariableReference(PropertyStartWritingVariableName, ReferenceAction.Read));
        }
        public IVariableDescriptor RwStatusVariableDescriptor
        {
            get { return _rwStatusVariableDescriptor; }
            set
            {
                SetRwStatusVariableDescriptor(value);
            }
        }
        private void SetRwStatusVariableDescriptor(IVariableDescriptor value)
        {
            if (ReferenceEquals(_rwStatusVariableDescriptor, value))
            {
                return;
            }

            _rwStatusVariableDescriptor?.RemoveVariableReferenceByPropertyName(this, PropertyRwStatusVariableName);
            _rwStatusVariableDescriptor = value;

            // Only the status link is registered with ReferenceAction.Write, since this variable
            // is the one that sets it.
            _rwStatusVariableDescriptor?.AddVariableReference(CreateVariableReference(PropertyRwStatusVariableName, ReferenceAction.Write));
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                FireModified();
            }
        }

        /// <summary>
        /// Casting on set throws InvalidCastException for any IModbusDevice that is not a
        /// BaseRs485DeviceModel.
        /// </summary>
        [Obsolete]
        public IModbusDevice DeviceModelInfo
        {
            get
            {
                return _parentModelInfo;
            }
            set
            {
                _parentModelInfo = (BaseRs485DeviceModel)value;
            }
        }

        public IRs485DeviceInfo GetDeviceModelInfo() => _parentModelInfo;

        /// <summary>
        /// With no parent, or with a slave parent, the variable uses a network register count. With
        /// a master parent it uses a remote count that starts at 1.
        /// </summary>
        public Rs485VariableModel(VariableType variableType, BaseRs485DeviceModel parentModelInfo)
        {
            _type = variableType;
            _parentModelInfo = parentModelInfo;
            _registerCount = parentModelInfo == null || parentModelInfo.Mode == Rs485Mode.Slave ?
           new NetworkVariableRegisterCount() :
           new RemoteVariableRegisterCount(1);
        }

        /// <summary>
        /// The copy gets the template's name, register, bit, functions and comment, and it shares
        /// the same register-count object. It does not copy VariableId, which stays Guid.Empty, the
        /// three descriptor links, or WritedVariableToChanged, which stays true.
        /// </summary>
        public Rs485VariableModel(Rs485VariableModel template, BaseRs485DeviceModel parentModelInfo)
            : this(template._type, parentModelInfo)
        {
            _name = template._name;
            _register = template._register;
            _registerCount = template._registerCount;
            _bit = template._bit;
            _readFunction = template._readFunction;
            _writeFunction = template._writeFunction;
            _comment = template._comment;
        }

        /// <summary>
        /// The parent is not set here and the descriptor fields stay null. FromSnapshot raises
        /// events that carry the Guids needed to fill them later. A saved register count is used
        /// only in master mode.
        /// </summary>
        private Rs485VariableModel(Rs485VariableSnapshot snapshot, Rs485Mode deviceMode)
        {
            _name = snapshot.Name;
            _guid = snapshot.UniqueId;
            _type = snapshot.DataType;
            _register = snapshot.Register;
            _registerCount = deviceMode == Rs485Mode.Slave ? new NetworkVariableRegisterCount() : new RemoteVariableRegisterCount(snapshot.RegisterCount);
            _bit = snapshot.BitNumber;
            _readFunction = snapshot.ReadFunction;
            _writeFunction = snapshot.WriteFunction;
            _comment = snapshot.Comment;
            _writedVariableToChanged = snapshot.WritedVariableToChanged;
        }

        /// <summary>
        /// For each non-empty Guid in the snapshot, raises a discovery event. The event carries the
        /// target id, this new instance and the runtime handle of the private field that should
        /// hold the link. If GetField returned null, the ?? default supplies an empty handle.
        /// Reference events also carry a prebuilt VariableReferenceFromVariable with the same
        /// property name and direction that the setters use.
        /// </summary>
        public static Rs485VariableModel FromSnapshot(Rs485VariableSnapshot snapshot, Rs485Mode deviceMode)
        {
            var result = new Rs485VariableModel(snapshot, deviceMode);

            if (!Equals(Guid.Empty, snapshot.OwnerDevice))
            {
                DomainEvents.Raise(new ReferenceToRs485DeviceDiscoveredEvent(snapshot.OwnerDevice, result, typeof(Rs485VariableModel).GetField(nameof(_parentModelInfo),System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance)?.FieldHandle ?? default));
            }

            if (snapshot.StartReadingVariable != Guid.Empty)
            {
                DomainEvents.Raise(new ReferenceToVariableDiscoveredEvent(snapshot.StartReadingVariable, result, typeof(Rs485VariableModel).GetField(nameof(_startReadingVariableDescriptor), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.FieldHandle ?? default, VariableReferenceFromVariable.FromSnapshot(new VariableReferenceFromVariableSnapshot(result, PropertyStartReadingVariableName, snapshot.OwnerDevice, ReferenceToDocumentType.ProgrammableRelay, ReferenceAction.Read))));
            }

            if (snapshot.StartWritingVariable != Guid.Empty)
            {
                DomainEvents.Raise(new ReferenceToVariableDiscoveredEvent(snapshot.StartWritingVariable, result, typeof(Rs485VariableModel).GetField(nameof(_startWritingVariableDescriptor), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.FieldHandle ?? default, VariableReferenceFromVariable.FromSnapshot(new VariableReferenceFromVariableSnapshot(result, PropertyStartWritingVariableName, snapshot.OwnerDevice, ReferenceToDocumentType.ProgrammableRelay, ReferenceAction.Read))));
            }

            if (snapshot.RwStatusVariable != Guid.Empty)
            {
                DomainEvents.Raise(new ReferenceToVariableDiscoveredEvent(snapshot.RwStatusVariable, result, typeof(Rs485VariableModel).GetField(nameof(_rwStatusVariableDescriptor), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.FieldHandle ?? default, VariableReferenceFromVariable.FromSnapshot(new VariableReferenceFromVariableSnapshot(result, PropertyRwStatusVariableName, snapshot.OwnerDevice, ReferenceToDocumentType.ProgrammableRelay, ReferenceAction.Write))));
            }

            return result;
        }

        /// <summary>
        /// Descriptors restored by the formatter do not carry this variable's references, so they are added again here
        /// as each setter adds them.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            _startReadingVariableDescriptor?.AddVariableReference(CreateVariableReference(PropertyStartReadingVariableName, ReferenceAction.Read));
            _startWritingVariableDescriptor?.AddVariableReference(CreateVariableReference(PropertyStartWritingVariableName, ReferenceAction.Read));
            _rwStatusVariableDescriptor?.AddVariableReference(CreateVariableReference(PropertyRwStatusVariableName, ReferenceAction.Write));
        }

        /// <summary>
        /// Inverse of FromSnapshot. Each link is reduced to its descriptor's UniqueId, or to
        /// Guid.Empty when it is missing. The register count is computed for the current type
        /// rather than stored.
        /// </summary>
        public Rs485VariableSnapshot CreateSnapshot()
        {
            return new Rs485VariableSnapshot(
                VariableId,
                _name,
                _type,
                _register,
                _registerCount.GetRegisterCount(_type),
                _bit,
                _readFunction,
                _writeFunction,
                _startReadingVariableDescriptor?.UniqueId ?? Guid.Empty,
                _startWritingVariableDescriptor?.UniqueId ?? Guid.Empty,
                _rwStatusVariableDescriptor?.UniqueId ?? Guid.Empty,
                _comment,
                DeviceUniqueId,
                _writedVariableToChanged);
        }

        /// <summary>
        /// Every back-reference records this variable, the property name, the parent device and the
        /// ProgrammableRelay document type. This lets a descriptor remove it later by property
        /// name.
        /// </summary>
        private BaseReferenceToVariableDescriptor CreateVariableReference(string propertyName, ReferenceAction referenceDirection)
        {
            return new VariableReferenceFromVariable(this, propertyName, _parentModelInfo, ReferenceToDocumentType.ProgrammableRelay, referenceDirection);
        }

        /// <summary>
        /// Yields only links that are set and not empty, in the order status, start reading, start
        /// writing. A variable with no links yields nothing.
        /// </summary>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            if (_rwStatusVariableDescriptor != null && _rwStatusVariableDescriptor.IsEmpty == false)
            {
                yield return _rwStatusVariableDescriptor;
            }

            if (_startReadingVariableDescriptor != null && _startReadingVariableDescriptor.IsEmpty == false)
            {
                yield return _startReadingVariableDescriptor;
            }

            if (_startWritingVariableDescriptor != null && _startWritingVariableDescriptor.IsEmpty == false)
            {
                yield return _startWritingVariableDescriptor;
            }
        }

        /// <summary>
        /// Routes by the property-name constants through the public setters, so the usual
        /// back-reference bookkeeping applies. Any other name throws NotSupportedException.
        /// </summary>
        public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        {
            switch (propertyName)
            {
                case PropertyRwStatusVariableName:
                    RwStatusVariableDescriptor = variableDescriptor;
                    break;
                case PropertyStartReadingVariableName:
                    StartReadingVariableDescriptor = variableDescriptor;
                    break;
                case PropertyStartWritingVariableName:
                    StartWritingVariableDescriptor = variableDescriptor;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Goes through the copy constructor, so the clone has a new empty id and no descriptor
        /// links.
        /// </summary>
        public IModbusDeviceVariable Clone()
        {
            return new Rs485VariableModel(this, _parentModelInfo);
        }

        private void FireModified()
        {
            DomainEvents.Raise(new ProjectModifiedEvent());
        }

        public override string ToString()
        {
            // Bit variables show register and bit, for example "Run[5;3 …]". Other types show only
            // the register.
            if (_type == VariableType.Bit)
            {
                return $"{_name}[{_register};{_bit} {EnumHelper.GetDescription(_type)}]";
            }
            else
            {
                return $"{_name}[{_register} {EnumHelper.GetDescription(_type)}]";
            }
        }

        public byte GetReadFunction()
        {
            return (byte)_readFunction;
        }

        public byte GetWriteFunction()
        {
            return (byte)_writeFunction;
        }

        /// <summary>
        /// When any coil or discrete function is used, bit and register are packed as register × 16
        /// OR bit. For example, register 3 and bit 5 give 48 | 5 = 53. Register-based functions
        /// return the register unchanged.
        /// </summary>
        public uint GetRegisterNumber()
        {
            if (_readFunction == Rs485ReadFunction.Coil ||
                _readFunction == Rs485ReadFunction.Discrete ||
                _writeFunction == Rs485WriteFunction.SingleCoil ||
                _writeFunction == Rs485WriteFunction.MultipleCoil)
            {
                return _register * 16u | _bit;
            }
            return _register;
        }

        public int GetRegisterCount()
        {
            return _registerCount.GetRegisterCount(_type);
        }

        /// <summary>
        /// Any type other than UserType3 is returned as set.
        /// </summary>
        public VariableType GetRealVariableType()
        {
            if (_type == VariableType.UserType3)
            {
                // A long (UserType3) variable held in one register is reported as Int.
                if (GetRegisterCount() == 1)
                {
                    return VariableType.Int;
                }

                return VariableType.UserType3;
            }

            return _type;
        }

        /// <summary>
        /// The new count replaces the register-count object rather than changing it. Copies made
        /// earlier keep the count object they already share.
        /// </summary>
        internal void SetRegisterCount(int registerCount)
        {
            // Only master-mode long (UserType3) variables may change their register count, the type whose
            // presenter shows the count; any other call throws.
            if (_registerCount is NetworkVariableRegisterCount || _type != VariableType.UserType3)
            {
                throw new InvalidOperationException();
            }

            _registerCount = new RemoteVariableRegisterCount(registerCount);
        }
    }
}
