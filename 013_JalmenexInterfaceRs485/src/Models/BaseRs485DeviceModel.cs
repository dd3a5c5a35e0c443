/*
 * Abstract base model for a device on an RS-485 interface. It holds the Modbus polling settings, a
 * list of variables and two optional links to logic variables (status and enable polling). A
 * device is built in one of three ways: new from a name and interface, copied from a template, or
 * restored from a snapshot. When restoring, links are given as ids and are resolved later through
 * raised domain events. CreateSnapshot captures the state. Clone restores a snapshot into the
 * subclass that matches its scheme version. Most setters raise IsModified, and the descriptor
 * setters keep the device's back-reference on each linked descriptor in step with the field.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using IVariableDescriptorContainer = Jalmenex.ProgrammableRelay.IVariableDescriptorContainer;
using IModbusDeviceInfo = Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures.IModbusDeviceInfo;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.LowLevelStructures.MasterModbusStructures;
using static Jalmenex.ProgrammableRelay.ModbusDefinitions;

#pragma warning disable CS8673

namespace Jalmenex.InterfaceRs485.Models
{
	/// <summary>
	/// Defines the <see cref="BaseRs485DeviceModel" />
	/// </summary>
	[Serializable]
	public abstract class BaseRs485DeviceModel : IRs485DeviceInfo, IVariableDescriptorContainer, IModbusDevice, IModelInfo, IModbusDeviceInfo, Jalmenex.ProgrammableRelay.IModbusDeviceInfo, ISerializable, ICloneable
	{
		protected const string PropertyEldRegFwdName = "IsElderRegForward";
		protected const string PropertyEldByteFwdName = "IsElderByteForward";
		protected const string PropertyAttemptsName = "Attempts";
		protected const string PropertyPollingName = "Polling";
		protected const string PropertyTimeoutName = "TimeOut";
		/// <summary>
		/// These two names are stored in the references this device adds to descriptors and are
		/// matched by SetVariableDescriptor and by RemoveVariableReferenceByPropertyName in the
		/// setters, so changing a value changes which references get removed.
		/// </summary>
		protected const string PropertyEnablePollingDescriptorName = "EnablePollingVariableDescriptor";
		protected const string PropertyStatusDescriptorName = "StatusVariableDescriptor";

		/// <summary>
		/// Used by CreateNodeContainer and passed on to clones; GetObjectData also writes it.
		/// </summary>
		private readonly INodeContainerFactory _nodeContainerFactory;
		/// <summary>
		/// UpdateUniqueId sets this together with the metadata id, but the snapshot constructor
		/// assigns it alone.
		/// </summary>
		private Guid _deviceId;
		/// <summary>
		/// Null means no link. After a snapshot restore, this may hold a
		/// NotResolvedVariableDescriptor until the raised event is handled.
		/// </summary>
		private IVariableDescriptor? _statusVariableDescriptor;
		private IVariableDescriptor? _enablePollingVariableDescriptor;
		/// <summary>
		/// Raised by the settings setters and copied into snapshots. The serialization constructor
		/// always resets it to false.
		/// </summary>
		private bool _isModified;
		/// <summary>
		/// The Comment property reads and writes the metadata description, not this field. The
		/// field is still copied from templates and snapshots and written by GetObjectData.
		/// </summary>
		private string? _comment;

		/// <summary>
		/// Gets the <see cref="DeviceMetaData" />.
		/// </summary>
		public DeviceMetaData MetaData { get { return _metaData; } }

		/// <summary>
		/// Each constructor starts this list empty, and GetObjectData never writes it.
		/// </summary>
		internal List<ParameterValueBaseConverter> ParameterValueConverters { get { return _parameterValueConverters; } }

		#region Fields

		/// <summary>
		/// The parent model.
		/// </summary>
		protected IModelInfo _parentModelInfo;

		/// <summary>
		/// The _mode.
		/// </summary>
		protected Rs485Mode _mode;
		
		/// <summary>
		/// The _is elder byte forward.
		/// </summary>
		protected bool _isElderByteForward = true;
		
		/// <summary>
		/// The _is elder reg forward.
		/// </summary>
		protected bool _isElderRegForward;
		
		/// <summary>
		/// The _attempts.
		/// </summary>
		protected uint _attempts = 3;
		
		/// <summary>
		/// The _address.
		/// </summary>
		protected uint _address = 16;
		
		/// <summary>
		/// The _polling.
		/// </summary>
		protected uint _polling = 100;
		
		/// <summary>
		/// The _time out.
		/// </summary>
		protected uint _timeOut = 100;
		/// <summary>
		/// Default 16. A zero read from a snapshot or from serialized data is treated as absent and
		/// leaves the current value in place.
		/// </summary>
		protected ushort _registersPerRequestCount = 16;
		protected bool _useGroupRequests;
		/// <summary>
		/// Neither prefix nor postfix is set by the name-based constructor, so both stay null until
		/// assigned or copied.
		/// </summary>
		protected string _variableNamesPrefix;
		protected string _variableNamesPostfix;
		/// <summary>
		/// Holds the device name, description and unique id; Name and Comment read and write
		/// through it.
		/// </summary>
		protected DeviceMetaData _metaData;

		/// <summary>
		/// The _variables.
		/// </summary>
		protected List<IRs485VariableInfo> _variables;

		/// <summary>
		/// GetObjectData skips this list, and the serialization constructor builds a new empty one.
		/// </summary>
		[NonSerialized]
		protected List<ParameterValueBaseConverter> _parameterValueConverters;

		#endregion

		/// <summary>
		/// Each subclass supplies its own parameter set, built through the given factory.
		/// </summary>
		public abstract IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseRs485DeviceModel" /> class.
		/// </summary>
		/// <param name="deviceName">The device name <see cref="string" />.</param>
		/// <param name="interfaceModel">The interface model <see cref="BaseInterfaceRs485Model" />.</param>
		/// <param name="devicePresenterFactory">The device presenter factory <see cref="INodeContainerFactory" />.</param>
		protected BaseRs485DeviceModel(
			string deviceName,
			BaseInterfaceRs485Model interfaceModel,
			INodeContainerFactory devicePresenterFactory)
		{
			// Must exist before UpdateUniqueId, which writes the id into it.
			_metaData = new DeviceMetaData();
			UpdateUniqueId(Guid.NewGuid());
			_metaData.Name = deviceName;
			_nodeContainerFactory = devicePresenterFactory;
			// The interface becomes the parent. GetProtocol reads it directly, while GetSlotNumber
			// and GetInterfaceModel walk up from it.
			_parentModelInfo = interfaceModel;
			// The device takes its interface's mode: a master interface's devices are those it
			// polls, and a slave interface's device is the relay itself.
			_mode = interfaceModel.Mode;
			// A new device starts with no variables and no status or enable-polling links.
			_variables = new List<IRs485VariableInfo>();
			_parameterValueConverters = new List<ParameterValueBaseConverter>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseRs485DeviceModel" /> class.
		/// </summary>
		/// <param name="template">The template <see cref="BaseRs485DeviceModel" />.</param>
		/// <param name="interfaceModel">The interface model <see cref="BaseInterfaceRs485Model" />.</param>
		/// <param name="devicePresenterFactory">The device presenter factory <see cref="INodeContainerFactory" />.</param>
		protected BaseRs485DeviceModel(
			BaseRs485DeviceModel template,
			BaseInterfaceRs485Model interfaceModel,
			INodeContainerFactory devicePresenterFactory)
			: this(template.Name, interfaceModel, devicePresenterFactory)
		{
			// The template's metadata is copied and given this device's id, so later edits to
			// either device's name or description stay separate.
			_metaData = new DeviceMetaData(template._metaData.CreateSnapshot());
			// Puts this device's new id, made by the chained constructor, into the copied
			// metadata.
			UpdateUniqueId(_deviceId);
			// Only settings are copied. The template's variables and descriptor links are not, so
			// the copy starts with an empty variable list and no links.
			_address = template._address;
			_polling = template._polling;
			_timeOut = template._timeOut;
			_attempts = template._attempts;
			_isElderByteForward = template._isElderByteForward;
			_isElderRegForward = template._isElderRegForward;

			_comment = template._comment;
			_registersPerRequestCount = template.RegistersPerRequestCount;
			_useGroupRequests = template.UseGroupRequests;
			_variableNamesPrefix = template.VariableNamesPrefix;
			_variableNamesPostfix = template.VariableNamesPostfix;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseRs485DeviceModel" /> class.
		/// </summary>
		/// <param name="snapshot">The snapshot <see cref="Rs485DeviceSnapshot" />.</param>
		/// <param name="devicePresenterFactory">The device presenter factory <see cref="INodeContainerFactory" />.</param>
		protected BaseRs485DeviceModel(Rs485DeviceSnapshot snapshot, INodeContainerFactory devicePresenterFactory)
		{
			// Assigned directly rather than through UpdateUniqueId, so the metadata id is whatever
			// the snapshot's metadata carries.
			_deviceId = snapshot.UniqueId;
			_metaData = new DeviceMetaData(snapshot.MetaData);
			_nodeContainerFactory = devicePresenterFactory;
			_address = snapshot.Address;
			_polling = snapshot.Polling;
			_timeOut = snapshot.TimeOut;
			_attempts = snapshot.Attempts;
			// Zero means the snapshot has no value. For example, a snapshot with 0 keeps 16, and
			// one with 8 sets 8.
			if (snapshot.RegistersPerRequestCount != 0)
			{
				_registersPerRequestCount = snapshot.RegistersPerRequestCount;
			}
			_useGroupRequests = snapshot.UseGroupRequests;
			_isElderRegForward = snapshot.IsElderRegForward;
			_isElderByteForward = snapshot.IsElderByteForward;
			_comment = snapshot.Comment;
			_mode = snapshot.Rs485Mode;
			_variables = snapshot.Rs485Variables.Cast<IRs485VariableInfo>().ToList();
			_variableNamesPrefix = snapshot.VariableNamesPrefix;
			_variableNamesPostfix = snapshot.VariableNamesPostfix;
			_parameterValueConverters = new List<ParameterValueBaseConverter>();

			// With an empty parent id the parent stays null. Otherwise a NotResolvedInterfaceRs485
			// is held, and the event carries the handle of _parentModelInfo so its handler knows
			// which field to fill. If GetField finds nothing, the handle is default.
			if (!Equals(Guid.Empty, snapshot.ParentModel))
			{
				_parentModelInfo = new NotResolvedInterfaceRs485();
				DomainEvents.RaiseWithDeferredCreation(() =>
					new ReferenceToInterfaceDiscoveredEvent(
						snapshot.ParentModel,
						this,
						typeof(BaseRs485DeviceModel)
							.GetField(nameof(_parentModelInfo),
								System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
							?.FieldHandle ?? default));
			}

			// Resolved like the parent, but the event also carries a Use reference. That matches
			// what the EnablePollingVariableDescriptor setter would register.
			if (!Equals(snapshot.EnablePollingVariable, Guid.Empty))
			{
				_enablePollingVariableDescriptor = new NotResolvedVariableDescriptor();
				DomainEvents.RaiseWithDeferredCreation(() =>
					new ReferenceToVariableDiscoveredEvent(
						snapshot.EnablePollingVariable,
						this,
						typeof(BaseRs485DeviceModel)
							.GetField(nameof(_enablePollingVariableDescriptor),
								System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
							?.FieldHandle ?? default,
						CreateReferenceFromDevice(PropertyEnablePollingDescriptorName)));
			}

			// The status link is registered with action Change, as in the StatusVariableDescriptor
			// setter.
			if (!Equals(snapshot.StatusVariable, Guid.Empty))
			{
				_statusVariableDescriptor = new NotResolvedVariableDescriptor();
				DomainEvents.RaiseWithDeferredCreation(() =>
					new ReferenceToVariableDiscoveredEvent(
						snapshot.StatusVariable,
						this,
						typeof(BaseRs485DeviceModel)
							.GetField(nameof(_statusVariableDescriptor),
								System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
							?.FieldHandle ?? default,
						new VariableReferenceFromDevice(this, PropertyStatusDescriptorName, ReferenceToDocumentType.LocalDocument, ReferenceAction.Change)));
			}
		}

		/// <summary>
		/// The create snapshot.
		/// </summary>
		/// <returns>The <see cref="Rs485DeviceSnapshot"/>.</returns>
		public Rs485DeviceSnapshot CreateSnapshot()
		{
			// Null links become Guid.Empty, which the snapshot constructor reads as "no link". The
			// explicit cast throws InvalidCastException for a parent that is not a
			// BaseInterfaceRs485Model. GetSchemeVersion throws for any subclass other than the two
			// it knows.
			return new Rs485DeviceSnapshot(_deviceId,
				_address,
				_mode,
				_isElderRegForward,
				_isElderByteForward,
				_variables.Cast<Rs485VariableModel>(),
				_polling,
				_timeOut,
				_attempts,
				_comment,
				_statusVariableDescriptor?.UniqueId ?? Guid.Empty,
				_enablePollingVariableDescriptor?.UniqueId ?? Guid.Empty,
				((BaseInterfaceRs485Model)_parentModelInfo)?.UniqueId ?? Guid.Empty,
				_isModified,
				_metaData.CreateSnapshot(),
				GetSchemeVersion(),
				_registersPerRequestCount,
				_useGroupRequests,
				_variableNamesPrefix,
				_variableNamesPostfix
			);
		}

		/// <summary>
		/// Works on a clone, so this device keeps its links and metadata fields. The links are
		/// cleared by direct field writes rather than through the setters, so no descriptor's
		/// reference list is touched. The snapshot then stores Guid.Empty for parent, status and
		/// enable polling.
		/// </summary>
		internal Rs485DeviceSnapshot CreateDeviceTemplateSnapshot()
		{
			//Создание снепшота в EHT-шаблон не должно сопровождаться созданием связок, 
				//потому что мы уже делаем копию в EHT-шаблон, где нет внешних связок.
			var snapshotModel = (BaseRs485DeviceModel)Clone();
			snapshotModel._parentModelInfo = null;
			snapshotModel._enablePollingVariableDescriptor = null;
			snapshotModel._statusVariableDescriptor = null;
			snapshotModel.GenerateMetaDataVariables();
			snapshotModel.GenerateImage();
			return snapshotModel.CreateSnapshot();
		}

		/// <summary>
		/// The on deserialized.
		/// </summary>
		/// <param name="sc">The sc <see cref="StreamingContext"/>.</param>
		[System.Runtime.Serialization.OnDeserialized]
		private void OnDeserialized(StreamingContext sc)
		{
			// Runs after the serialization constructor, which assigns descriptors without the
			// setters. This re-adds the device's references on the non-empty descriptors, using
			// the same actions as the setters.
			if (_enablePollingVariableDescriptor is {IsEmpty: false})
			{
				_enablePollingVariableDescriptor.AddVariableReference(CreateReferenceFromDevice(PropertyEnablePollingDescriptorName));
			}
			if (_statusVariableDescriptor is { IsEmpty: false })
			{
				_statusVariableDescriptor.AddVariableReference(new VariableReferenceFromDevice(this, PropertyStatusDescriptorName, ReferenceToDocumentType.LocalDocument, ReferenceAction.Change));
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether IsModified.
		/// </summary>
		public bool IsModified { get { return _isModified; } set { _isModified = value; } }

		/// <summary>
		/// Gets the parent model info.
		/// </summary>
		public IModelInfo ParentModelInfo { get { return _parentModelInfo; } }

		/// <summary>
		/// Stored in the metadata rather than in a field of its own.
		/// </summary>
		public string Name
		{
			get { return _metaData.Name; }
			set
			{
				_metaData.Name = value;
				_isModified = true;
			}
		}

		/// <summary>
		/// Like the other settings setters, this stores the value without any range check and marks
		/// the model modified.
		/// </summary>
		public uint Address
		{
			get { return _address; }
			set
			{
				_address = value;
				_isModified = true;
			}
		}

		public Rs485Mode Mode
		{
			get { return _mode; }
			set
			{
				_mode = value;
				_isModified = true;
			}
		}

		public bool IsElderRegForward
		{
			get { return _isElderRegForward; }
			set
			{
				_isElderRegForward = value;
				_isModified = true;
			}
		}

		public bool IsElderByteForward
		{
			get { return _isElderByteForward; }
			set
			{
				_isElderByteForward = value;
				_isModified = true;
			}
		}

		public uint Polling
		{
			get { return _polling; }
			set
			{
				_polling = value;
				_isModified = true;
			}
		}

		public uint TimeOut
		{
			get { return _timeOut; }
			set
			{
				_timeOut = value;
				_isModified = true;
			}
		}

		public uint Attempts
		{
			get { return _attempts; }
			set
			{
				_attempts = value;
				_isModified = true;
			}
		}

		/// <summary>
		/// Backed by the metadata description, not by _comment.
		/// </summary>
		public string Comment
		{
			get { return _metaData.Description; }
			set
			{
				_metaData.Description = value;
				_isModified = true;
			}
		}

		public ushort RegistersPerRequestCount
		{
			get { return _registersPerRequestCount; }
			set
			{
				_registersPerRequestCount = value;
				_isModified = true;
			}
		}

		public bool UseGroupRequests
		{
			get { return _useGroupRequests; }
			set
			{
				_useGroupRequests = value;
				_isModified = true;
			}
		}

		public string VariableNamesPrefix
		{
			get { return _variableNamesPrefix; }
			set
			{
				_variableNamesPrefix = value;
				_isModified = true;
			}
		}

		public string VariableNamesPostfix
		{
			get { return _variableNamesPostfix; }
			set
			{
				_variableNamesPostfix = value;
				_isModified = true;
			}
		}

		public Guid UniqueId { get { return _deviceId; } }

		/// <summary>
		/// The get protocol.
		/// </summary>
		/// <returns>The <see cref="Rs485Protocol"/>.</returns>
		public Rs485Protocol GetProtocol()
		{
			// Looks only at the direct parent, unlike GetInterfaceModel. If the parent is null or
			// another type, the result is Rtu.
			return _parentModelInfo is BaseInterfaceRs485Model ifaceModel
				? ifaceModel.Protocol
				: Rs485Protocol.Rtu;
		}

		public INodeContainer CreateNodeContainer(IModuleHost host)
		{
			// The device passes itself to the factory, so each container is built around this
			// model.
			return _nodeContainerFactory.CreateNodeContainer(this, host);
		}

		public IList<IModelInfo> GetModelChildren()
		{
			// A device has no child models, and each call returns a new empty array.
			return new IModelInfo[] { };
		}

		/// <summary>
		/// The add variable model.
		/// </summary>
		/// <param name="variableModel">The variableModel <see cref="IModbusDeviceVariable"/>.</param>
		/// <exception cref="InvalidOperationException"></exception>
		public void AddVariableModel(IModbusDeviceVariable variableModel)
		{
			// A variable that is not an IRs485VariableInfo throws before the list changes, so no
			// event is raised. There is no duplicate check: adding the same variable twice stores
			// it twice.
			var rs485VariableInfo = variableModel as IRs485VariableInfo ?? throw new InvalidOperationException();
			_variables.Add(rs485VariableInfo);
			VariableAdded?.Invoke(this, new ActionEventArgs<IRs485VariableInfo>(rs485VariableInfo));
		}

		/// <summary>
		/// The remove variable model.
		/// </summary>
		/// <param name="variableModel">The variableModel <see cref="IModbusDeviceVariable"/>.</param>
		/// <exception cref="InvalidOperationException"></exception>
		public void RemoveVariableModel(IModbusDeviceVariable variableModel)
		{
			var rs485VariableInfo = variableModel as IRs485VariableInfo ?? throw new InvalidOperationException();
			// Removes only the first match. VariableRemoved is raised even when the variable was
			// not in the list.
			_variables.Remove(rs485VariableInfo);
			VariableRemoved?.Invoke(this, new ActionEventArgs<IRs485VariableInfo>(rs485VariableInfo));
		}

		/// <summary>
		/// The create variable model.
		/// </summary>
		/// <param name="variableType">The variableType <see cref="VariableType"/>.</param>
		/// <returns>The <see cref="IRs485VariableInfo"/>.</returns>
		public IRs485VariableInfo CreateVariableModel(VariableType variableType)
		{
			// The new variable is owned by this device but is not added to the list;
			// AddVariableModel does that.
			return new Rs485VariableModel(variableType, this) {Name = null};
		}

		/// <summary>
		/// The get device variables.
		/// </summary>
		/// <returns>The <see cref="IEnumerable{IModbusDeviceVariable}"/>.</returns>
		public IEnumerable<IModbusDeviceVariable> GetDeviceVariables() => _variables;

		/// <summary>
		/// The get slot number.
		/// </summary>
		/// <returns>The <see cref="int"/>.</returns>
		/// <exception cref="InvalidOperationException"></exception>
		public int GetSlotNumber()
		{
			// Walks up the parent chain. If no ancestor is an RS-485 interface, for example
			// because the parent is null, it throws with the resource message.
			var parentRs485Interface = GetParentRs485Interface();
			if (parentRs485Interface is null) throw new InvalidOperationException(Resources.String3);
			return parentRs485Interface.SlotNumber;
		}

		/// <summary>
		/// The get interface type.
		/// </summary>
		/// <returns>The <see cref="InterfaceType"/>.</returns>
		public InterfaceType GetInterfaceType()
		{
			return InterfaceType.Rs485;
		}

		/// <summary>
		/// The get group name.
		/// </summary>
		/// <returns>The <see cref="string"/>.</returns>
		public string GetGroupName()
		{
			// The group name is the id in default Guid format, 36 characters such as eight hex
			// digits, a hyphen and so on.
			return _deviceId.ToString();
		}

		/// <summary>
		/// Keeps the device id and the metadata id equal.
		/// </summary>
		protected void UpdateUniqueId(Guid id)
		{
			_deviceId = id;
			_metaData.UniqueId = id;
		}

		/// <summary>
		/// Returns the nearest ancestor that is a BaseInterfaceRs485Model, or null. This differs
		/// from GetParentRs485Interface, which matches any IRs485InterfaceInfo.
		/// </summary>
		public IModbusProtocolInterfaceInfo? GetInterfaceModel()
		{
			IModelInfo? current = _parentModelInfo;
			while (current is not null)
			{
				if (current is BaseInterfaceRs485Model ifaceModel) return ifaceModel;
				current = current.ParentModelInfo;
			}
			return null;
		}

		/// <summary>
		/// Yields zero to two descriptors, enable-polling before status. Null and empty descriptors
		/// are skipped.
		/// </summary>
		public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
		{
			if (_enablePollingVariableDescriptor is {IsEmpty: false})
			{
				yield return _enablePollingVariableDescriptor;
			}
			if (_statusVariableDescriptor is { IsEmpty: false })
			{
				yield return _statusVariableDescriptor;
			}
		}

		/// <summary>
		/// Routes through the property setters so back-references stay in step. Passing null clears
		/// the link. An unrecognised property name throws NotSupportedException.
		/// </summary>
		public void SetVariableDescriptor(string propertyName, IVariableDescriptor? variableDescriptor)
		{
			switch (propertyName)
			{
				case PropertyEnablePollingDescriptorName:
					EnablePollingVariableDescriptor = variableDescriptor;
					break;
				case PropertyStatusDescriptorName:
					StatusVariableDescriptor = variableDescriptor;
					break;
				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Walks up the parent chain to the first IRs485InterfaceInfo; only GetSlotNumber uses it.
		/// </summary>
		private IRs485InterfaceInfo? GetParentRs485Interface()
		{
			IModelInfo? current = _parentModelInfo;
			while (current is not null)
			{
				if (current is IRs485InterfaceInfo rs485Interface) return rs485Interface;
				current = current.ParentModelInfo;
			}
			return null;
		}

		public IVariableDescriptor? StatusVariableDescriptor {
			get => _statusVariableDescriptor;
			set
			{
				// Assigning the same instance does nothing, so its reference is not removed and
				// then added back.
				if (ReferenceEquals(_statusVariableDescriptor, value)) return;

				// The old descriptor drops this device's reference before the field changes; the
				// new one gets a Change reference.
				_statusVariableDescriptor?.RemoveVariableReferenceByPropertyName(this, PropertyStatusDescriptorName);
				_statusVariableDescriptor = value;
				if (value is not null)
				{
					_statusVariableDescriptor.AddVariableReference(new VariableReferenceFromDevice(this, PropertyStatusDescriptorName, ReferenceToDocumentType.LocalDocument, ReferenceAction.Change));
				}
			}
		}

		public IVariableDescriptor? EnablePollingVariableDescriptor {
			get { return _enablePollingVariableDescriptor; }
			set
			{
				if (ReferenceEquals(_enablePollingVariableDescriptor, value)) return;

				// Same steps as the status setter, but the new descriptor gets a Use reference
				// instead of Change.
				_enablePollingVariableDescriptor?.RemoveVariableReferenceByPropertyName(this, PropertyEnablePollingDescriptorName);
				_enablePollingVariableDescriptor = value;
				if (value is not null)
				{
					_enablePollingVariableDescriptor.AddVariableReference(new VariableReferenceFromDevice(this, PropertyEnablePollingDescriptorName, ReferenceToDocumentType.LocalDocument, ReferenceAction.Use));
				}
			}
		}

		/// <summary>
		/// Event subscribers are not serialized. Clone also returns a new object without them, so
		/// handlers must be attached again.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler<ActionEventArgs<IRs485VariableInfo>>? VariableAdded;
		[field: NonSerialized]
		public event EventHandler<ActionEventArgs<IRs485VariableInfo>>? VariableRemoved;

		public IEnumerable<IModbusVariableInfo> GetModbusVariables()
		{
			// Each variable is cast, so an item that is not an IModbusVariableInfo throws when the
			// sequence is enumerated.
			return _variables.Select(item => (IModbusVariableInfo)item);
		}

		public IRealVariable? GetStatusRealVariable(ISeries200BuilderFacade builderFacade)
		{
			// Returns null when there is no link or the descriptor is empty.
			if (_statusVariableDescriptor is null || _statusVariableDescriptor.IsEmpty) return null;

			// A linked variable whose type is not Logic is reported as an
			// InvalidReferenceException carrying this device's reference. If the descriptor holds
			// no reference to this device, InvalidOperationException is thrown instead.
			if (_statusVariableDescriptor.TypeVariable != StatusVariableType)
			{
				var brokenReference = _statusVariableDescriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException();
				throw new InvalidReferenceException(brokenReference, _statusVariableDescriptor);
			}

			// Looks up the real variable by the descriptor's id.
			return builderFacade.GetVariable(_statusVariableDescriptor.UniqueId);
		}

		public IRealVariable? GetEnablePollingRealVariable(ISeries200BuilderFacade builderFacade)
		{
			// Same checks as GetStatusRealVariable, applied to the enable-polling link.
			if (_enablePollingVariableDescriptor is null || _enablePollingVariableDescriptor.IsEmpty) return null;

			if (_enablePollingVariableDescriptor.TypeVariable != EnablePollingVariableType)
			{
				var brokenReference = _enablePollingVariableDescriptor.FindReferenceByTarget(this) ?? throw new InvalidOperationException();
				throw new InvalidReferenceException(brokenReference, _enablePollingVariableDescriptor);
			}

			return builderFacade.GetVariable(_enablePollingVariableDescriptor.UniqueId);
		}

		/// <summary>
		/// Both links require a Logic variable; the real-variable getters check this.
		/// </summary>
		public VariableType StatusVariableType => VariableType.Logic;
		public VariableType EnablePollingVariableType => VariableType.Logic;

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		protected BaseRs485DeviceModel(SerializationInfo info, StreamingContext sc)
		{
			// Data without a _metaData entry gets metadata built from the "_name" and _comment
			// entries. The helper yields null for any missing entry.
			_metaData = GetSerializationInfoValue<DeviceMetaData>(info, nameof(_metaData)) ??
			            new DeviceMetaData{Name = GetSerializationInfoValue<string>(info, "_name"), Description = GetSerializationInfoValue<string>(info, nameof(_comment))};
			// Required entries are read with direct SerializationInfo calls and throw if absent.
			// Optional ones go through GetSerializationInfoValue and fall back to default.
			UpdateUniqueId((Guid)info.GetValue(nameof(_deviceId), typeof(Guid))!);
			_parameterValueConverters = new List<ParameterValueBaseConverter>();
			_address = info.GetUInt32(nameof(_address));
			_mode = (Rs485Mode)info.GetValue(nameof(_mode), typeof(Rs485Mode))!;
			_isElderRegForward = info.GetBoolean(nameof(_isElderRegForward));
			_isElderByteForward = info.GetBoolean(nameof(_isElderByteForward));
			_variables = (List<IRs485VariableInfo>)info.GetValue(
				nameof(_variables),
				typeof(List<IRs485VariableInfo>))!;
			_polling = info.GetUInt32(nameof(_polling));
			_timeOut = info.GetUInt32(nameof(_timeOut));
			_attempts = info.GetUInt32(nameof(_attempts));
			// A missing entry reads as 0 and so keeps the default of 16.
			var registersPerRequestCount = GetSerializationInfoValue<ushort>(info, nameof(_registersPerRequestCount));
			if (registersPerRequestCount != 0)
			{
				_registersPerRequestCount = registersPerRequestCount;
			}
			_useGroupRequests = GetSerializationInfoValue<bool>(info, nameof(_useGroupRequests));
			_variableNamesPrefix = GetSerializationInfoValue<string>(info, nameof(_variableNamesPrefix));
			_variableNamesPostfix = GetSerializationInfoValue<string>(info, nameof(_variableNamesPostfix));
			_statusVariableDescriptor = (IVariableDescriptor?)info.GetValue(nameof(_statusVariableDescriptor), typeof(IVariableDescriptor));
			_enablePollingVariableDescriptor = (IVariableDescriptor?)info.GetValue(nameof(_enablePollingVariableDescriptor), typeof(IVariableDescriptor));
			_parentModelInfo = (IModelInfo)info.GetValue(
				nameof(_parentModelInfo),
				typeof(IModelInfo))!;
			_nodeContainerFactory = (INodeContainerFactory)info.GetValue(
				nameof(_nodeContainerFactory),
				typeof(INodeContainerFactory))!;
			// A freshly deserialized model always starts unmodified, even though GetObjectData
			// writes _isModified.
			_isModified = false;
		}

		/// <summary>
		/// Returns default(T) when the entry is missing or has the wrong type: null for references,
		/// 0 or false for value types.
		/// </summary>
		private static T? GetSerializationInfoValue<T>(SerializationInfo info, string name)
		{
			try
			{
				return (T)info.GetValue(name, typeof(T))!;
			}
			catch (SerializationException)
			{
				return default;
			}
			catch (InvalidCastException)
			{
				return default;
			}
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Entry names must match those read by the serialization constructor.
			info.AddValue(nameof(_metaData), _metaData);
			info.AddValue(nameof(_deviceId), _deviceId);
			info.AddValue(nameof(_address), _address);
			info.AddValue(nameof(_mode), _mode);
			info.AddValue(nameof(_isElderRegForward), _isElderRegForward);
			info.AddValue(nameof(_isElderByteForward), _isElderByteForward);
			info.AddValue(nameof(_variables), _variables);
			info.AddValue(nameof(_polling), _polling);
			info.AddValue(nameof(_timeOut), _timeOut);
			info.AddValue(nameof(_attempts), _attempts);
			info.AddValue(nameof(_comment), _comment);
			info.AddValue(nameof(_statusVariableDescriptor), _statusVariableDescriptor);
			info.AddValue(nameof(_enablePollingVariableDescriptor), _enablePollingVariableDescriptor);
			info.AddValue(nameof(_parentModelInfo), _parentModelInfo);
			info.AddValue(nameof(_nodeContainerFactory), _nodeContainerFactory);
			info.AddValue(nameof(_isModified), _isModified);
			info.AddValue(nameof(_registersPerRequestCount), _registersPerRequestCount);
			info.AddValue(nameof(_useGroupRequests), _useGroupRequests);
			info.AddValue(nameof(_variableNamesPrefix), _variableNamesPrefix);
			info.AddValue(nameof(_variableNamesPostfix), _variableNamesPostfix);
		}

		/// <summary>
		/// Rebuilds the metadata variable list from the current variables, one entry per
		/// IRs485VariableInfo, and stamps the local time.
		/// </summary>
		private void GenerateMetaDataVariables()
		{
			MetaData.Variables.Clear();
			MetaData.Variables.AddRange(
				GetDeviceVariables().OfType<IRs485VariableInfo>().Select(
					dv => new DeviceMetaDataVariable(dv.Name, dv.Type, dv.Register, dv.Comment)));

			MetaData.ModificationDateTime = DateTime.Now;
		}

		private void GenerateImage()
		{
			// Sets the metadata image to the network-device resource.
			MetaData.ChangeImage(Resources.netDevice64);
		}

		/// <summary>
		/// The clone.
		/// </summary>
		/// <returns>The <see cref="object"/>.</returns>
		/// <exception cref="NotSupportedException"></exception>
		public object Clone()
		{
			// Going through a snapshot gives the clone the same id and settings. The snapshot
			// version picks the subclass, and a version other than 1 or 2 throws.
			var snapshot = CreateSnapshot();
			BaseRs485DeviceModel cloned;
			switch (snapshot.Version)
			{
				case 1:
					cloned = new OldRs485DeviceModel(snapshot, _nodeContainerFactory);
					break;
				case 2:
					cloned = new Rs485DeviceModel(snapshot, _nodeContainerFactory);
					break;
				default:
					throw new NotSupportedException();
			}
			// The links are copied by direct field writes, so the clone shares the parent and
			// descriptors but is not registered as a referrer on them.
			cloned._parentModelInfo = _parentModelInfo;
			cloned._enablePollingVariableDescriptor = _enablePollingVariableDescriptor;
			cloned._statusVariableDescriptor = _statusVariableDescriptor;
			return cloned;
		}

		private VariableReferenceFromDevice CreateReferenceFromDevice(string propertyName)
		{
			return new VariableReferenceFromDevice(this, propertyName, ReferenceToDocumentType.LocalDocument, ReferenceAction.Use);
		}

		/// <summary>
		/// Clone maps these numbers back to the same two subclasses; any other subclass throws
		/// here.
		/// </summary>
		private int GetSchemeVersion() => this switch
		{
			Rs485DeviceModel => 2,
			OldRs485DeviceModel => 1,
			_ => throw new NotSupportedException()
		};
	}
}
