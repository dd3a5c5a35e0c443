/*
 * Models the scheme-1 RS-485 interface. It has the same state and the same snapshot round trip as
 * the newer model, but it offers only speed and stop bits as parameters and creates
 * OldRs485DeviceModel children. New instances start at Sp9600, and their snapshots carry scheme
 * version 1.
 */
using System;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.InterfaceRs485.Converters;
using Jalmenex.InterfaceRs485.Properties;


namespace Jalmenex.InterfaceRs485.Models
{
	[Serializable]
	public sealed class OldInterfaceRs485Model : BaseInterfaceRs485Model
	{
		const int SchemeVersion = 1;
		readonly INodeContainerFactory _nodeContainerFactory;
		readonly IModelInfo _parentModelInfo;
		readonly List<IModelInfo> _modelChildren = new List<IModelInfo>();
		readonly string _description;
		string _comment;

		internal OldInterfaceRs485Model(int slotNumber, IModuleInterfaceHost host, INodeContainerFactory nodeContainerFactory,
			IModelInfo parentModelInfo = null)
			: base(slotNumber, host)
		{
			// Set after the base constructor runs, so it replaces whatever speed the base assigned
			// for a new slot.
			_speed = Rs485Speed.Sp9600;
			_nodeContainerFactory = nodeContainerFactory;
			_parentModelInfo = parentModelInfo;
			_description = Resources.DescRS485;
		}

		/// <summary>
		/// _parentModelInfo is left null here, so a restored model reports no parent.
		/// </summary>
		public OldInterfaceRs485Model(Rs485InterfaceSnapshot snapshot, INodeContainerFactory nodeContainerFactory)
			: base(snapshot)
		{
			_modelChildren.AddRange(snapshot.Devices);
			_description = snapshot.Description;
			_comment = snapshot.Comment;
			_nodeContainerFactory = nodeContainerFactory;
		}

		public Rs485InterfaceSnapshot CreateSnapshot()
		{
			// The children are copied to an array. Mode, protocol, parity, data bits and timeout
			// are saved even though this model offers none of them as parameters.
			return new Rs485InterfaceSnapshot(UniqueId, SchemeVersion, _modelChildren.ToArray(),
				_description, _comment, _slotNumber, _mode, _protocol, _speed, _stopBitsCount,
				_parity, _dataBits, _timeout, _isModified);
		}

		public override string Comment
		{
			get { return _comment; }
			set
			{
				_comment = value;
				// Any assignment marks the model modified; ConcreteCopyFrom copies the comment
				// without doing so.
				_isModified = true;
			}
		}

		public override string Description { get { return _description; } }
		public override IModelInfo ParentModelInfo { get { return _parentModelInfo; } }
		public override INodeContainer CreateNodeContainer(IModuleHost host) => _nodeContainerFactory.CreateNodeContainer(this, host);

		protected override void ConcreteCopyFrom(BaseInterfaceRs485Model other)
		{
			_comment = other.Comment;
		}

		public override IList<IModelInfo> GetModelChildren() => _modelChildren;

		/// <summary>
		/// The converter list is cleared at the start of each enumeration, so it holds only the
		/// converters for the latest parameters.
		/// </summary>
		public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
		{
			_parameterValueConverters.Clear();
			// Passes -1 where the newer model passes its slot number.
			var parameter = parameterFactory.Create(
				Resources.Rs485Interf_speed, typeof(uint), -1, Resources.Rs485Interf_speedDesc, false);
			parameter.Value = ((uint)_speed).ToString(System.Globalization.CultureInfo.InvariantCulture);
			// The converter is bound to this model and named through a lambda over Speed. It is
			// added before the parameter is yielded, so it exists as soon as the caller sees the
			// parameter.
			_parameterValueConverters.Add(new EnumValueConverter(parameter, this, ExtensionMethods.GetPropertyName(() => Speed)));
			yield return parameter;

			parameter = parameterFactory.Create(
				Resources.Rs485Interf_stopBits, typeof(byte), -1, Resources.Rs485Interf_stopBitsDesc, false);
			parameter.Value = ((byte)_stopBitsCount).ToString(System.Globalization.CultureInfo.InvariantCulture);
			_parameterValueConverters.Add(new StopBitConverter(parameter, this, ExtensionMethods.GetPropertyName(() => StopBitsCount)));
			yield return parameter;
		}


		internal override BaseRs485DeviceModel CreateDeviceModel(
			string deviceName, INodeContainerFactory deviceNodeContainerFactory)
		{
			// Devices created through this interface are always the old device kind, whether they
			// are built from a name or copied from a template.
			return new OldRs485DeviceModel(deviceName, this, deviceNodeContainerFactory);
		}

		internal override BaseRs485DeviceModel CreateDeviceModel(
			BaseRs485DeviceModel template, INodeContainerFactory deviceNodeContainerFactory)
		{
			return new OldRs485DeviceModel(template, this, deviceNodeContainerFactory);
		}
	}
}
