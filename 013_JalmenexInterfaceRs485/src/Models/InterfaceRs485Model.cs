/*
 * Models an RS-485 interface in a slot. It holds the port settings inherited from its base, a
 * comment, a description and a list of child device models. It is built either from a slot number
 * and host, with its description taken from resources, or from an Rs485InterfaceSnapshot.
 * CreateSnapshot writes the same state back with scheme version 2. GetDeviceParameters turns the
 * settings into parameters and registers one converter for each, and CreateDeviceModel makes
 * Rs485DeviceModel children bound to this interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.InterfaceRs485.Converters;
using Jalmenex.InterfaceRs485.Properties;


namespace Jalmenex.InterfaceRs485.Models
{

	[Serializable]
	public sealed class InterfaceRs485Model : BaseInterfaceRs485Model
	{
		/// <summary>
		/// Written into every snapshot this class creates; OldInterfaceRs485Model writes 1, so the
		/// two kinds of snapshot differ by this number.
		/// </summary>
		const int SchemeVersion = 2;
		readonly INodeContainerFactory _nodeContainerFactory;
		readonly IModelInfo _parentModelInfo;
		readonly List<IModelInfo> _modelChildren = new List<IModelInfo>();
		readonly string _description;
		string _comment;

		internal InterfaceRs485Model(int slotNumber, IModuleInterfaceHost host, INodeContainerFactory nodeContainerFactory,
			IModelInfo parentModelInfo = null)
			: base(slotNumber, host)
		{
			_nodeContainerFactory = nodeContainerFactory;
			_parentModelInfo = parentModelInfo;
			_description = Resources.DescRS485;
		}

		/// <summary>
		/// Restores the model from a snapshot and copies the snapshot's device models into the
		/// child list. _parentModelInfo is never set here, so ParentModelInfo returns null for a
		/// restored model.
		/// </summary>
		public InterfaceRs485Model(Rs485InterfaceSnapshot snapshot, INodeContainerFactory nodeContainerFactory)
			: base(snapshot)
		{
			_modelChildren.AddRange(snapshot.Devices);
			_description = snapshot.Description;
			_comment = snapshot.Comment;
			_nodeContainerFactory = nodeContainerFactory;
		}

		public Rs485InterfaceSnapshot CreateSnapshot()
		{
			// ToArray copies the children, so adding or removing children later does not change
			// this snapshot's device array.
			return new Rs485InterfaceSnapshot(UniqueId, SchemeVersion, _modelChildren.ToArray(),
				_description, _comment, _slotNumber, _mode, _protocol, _speed, _stopBitsCount,
				_parity, _dataBits, _timeout, _isModified);
		}

		public override string Comment
		{
			get { return _comment; }
			set
			{
				// Any assignment marks the model modified, even one that sets the same text.
				_comment = value;
				_isModified = true;
			}
		}

		public override string Description { get { return _description; } }
		public override IModelInfo ParentModelInfo { get { return _parentModelInfo; } }
		public override INodeContainer CreateNodeContainer(IModuleHost host) => _nodeContainerFactory.CreateNodeContainer(this, host);

		protected override void ConcreteCopyFrom(BaseInterfaceRs485Model other)
		{
			// Copies only the comment and, unlike the Comment setter, does not set _isModified.
			_comment = other.Comment;
		}

		/// <summary>
		/// Returns the live list, so a caller that adds or removes children changes this model
		/// directly.
		/// </summary>
		public override IList<IModelInfo> GetModelChildren() => _modelChildren;

		public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
		{
			// Because the method is an iterator, this runs when enumeration starts, not when the
			// method is called. Converters are then added one by one as parameters are yielded, so
			// stopping early leaves converters only for the parameters already returned.
			_parameterValueConverters.Clear();

			var parameter = parameterFactory.Create(
				Resources.Rs485Interf_mode, typeof(byte), (int)_slotNumber, Resources.Rs485Interf_modeDesc, false);
			// Each enum is written as its numeric value in the invariant culture, so the text does
			// not depend on the user's locale.
			parameter.Value = ((byte)_mode).ToString(System.Globalization.CultureInfo.InvariantCulture);
			_parameterValueConverters.Add(new EnumValueConverter(parameter, this, "Mode"));
			yield return parameter;

			parameter = parameterFactory.Create(
				Resources.Rs485Interf_speed, typeof(uint), (int)_slotNumber, Resources.Rs485Interf_speedDesc, false);
			parameter.Value = ((uint)_speed).ToString(System.Globalization.CultureInfo.InvariantCulture);
			_parameterValueConverters.Add(new EnumValueConverter(parameter, this, "Speed"));
			yield return parameter;

			parameter = parameterFactory.Create(
				Resources.Rs485Interf_stopBits, typeof(byte), (int)_slotNumber, Resources.Rs485Interf_stopBitsDesc, false);
			parameter.Value = ((byte)_stopBitsCount).ToString(System.Globalization.CultureInfo.InvariantCulture);
			_parameterValueConverters.Add(new StopBitConverter(parameter, this, "StopBitsCount"));
			yield return parameter;

			parameter = parameterFactory.Create(
				Resources.Rs485Interf_parity, typeof(byte), (int)_slotNumber, Resources.Rs485Interf_parityDesc, false);
			parameter.Value = ((byte)_parity).ToString(System.Globalization.CultureInfo.InvariantCulture);
			_parameterValueConverters.Add(new EnumValueConverter(parameter, this, "Parity"));
			yield return parameter;

			parameter = parameterFactory.Create(
				Resources.Rs485Interf_dataBits, typeof(byte), (int)_slotNumber, Resources.Rs485Interf_dataBitsDesc, false);
			parameter.Value = ((byte)_dataBits).ToString(System.Globalization.CultureInfo.InvariantCulture);
			_parameterValueConverters.Add(new EnumValueConverter(parameter, this, "DataBits"));
			yield return parameter;

			parameter = parameterFactory.Create(
				Resources.Rs485Interf_timeout, typeof(ushort), (int)_slotNumber, Resources.Rs485Interf_timeoutDesc, false);
			parameter.Value = ((ushort)_timeout).ToString(System.Globalization.CultureInfo.InvariantCulture);
			_parameterValueConverters.Add(new UIntValueConverter(parameter, this, "TimeOut"));
			yield return parameter;

			// Protocol is offered only in Master mode, which gives seven parameters then and six
			// in any other mode.
			if (_mode == Rs485Mode.Master)
			{
				parameter = parameterFactory.Create(
					Resources.Rs485Interf_protocol, typeof(byte), (int)_slotNumber, Resources.Rs485Interf_protocolDesc, false);
				parameter.Value = ((byte)_protocol).ToString(System.Globalization.CultureInfo.InvariantCulture);
				_parameterValueConverters.Add(new EnumValueConverter(parameter, this, "Protocol"));
				yield return parameter;
			}
		}

		internal override BaseRs485DeviceModel CreateDeviceModel(
			string deviceName, INodeContainerFactory deviceNodeContainerFactory)
		{
			return new Rs485DeviceModel(deviceName, this, deviceNodeContainerFactory);
		}

		internal override BaseRs485DeviceModel CreateDeviceModel(
			BaseRs485DeviceModel template, INodeContainerFactory deviceNodeContainerFactory)
		{
			return new Rs485DeviceModel(template, this, deviceNodeContainerFactory);
		}
	}
}
