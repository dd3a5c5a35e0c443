/*
 * Reference from a property of an RS-485 device model to a program variable descriptor. It builds
 * a display path from the interface and device names, writes the descriptor into the device under
 * the property name, and clears that property through reflection.
 */
using System;
using System.Reflection;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ProgrammableRelay;
using IVariableDescriptorContainer = Jalmenex.ProgrammableRelay.IVariableDescriptorContainer;

namespace Jalmenex.InterfaceRs485
{
	[Serializable]
	sealed class VariableReferenceFromDevice
		: BaseVariableRefFromMasterModbus, ICopyVariableReferenceTo
	{
		public VariableReferenceFromDevice(
			BaseRs485DeviceModel deviceInfo,
			string propertyName,
			ReferenceToDocumentType referenceType,
			ReferenceAction referenceDirection)
			: base(deviceInfo, propertyName, referenceType, referenceDirection)
		{
		}

		public override string GetPath()
		{
			var interfaceName = _deviceInfo.GetInterfaceModel();
			return string.Format(Properties.Resources.String5, interfaceName, _deviceInfo.Name);
		}

		public override bool EqualsTarget(object target)
		{
			// Target matching uses identity with the device object, not value equality.
			return ReferenceEquals(_deviceInfo, target);
		}

		public void CopyTo(IVariableDescriptor variableDescriptor)
		{
			var d = _deviceInfo;
			if (d == null) {
				throw new InvalidOperationException();
			}
			((IVariableDescriptorContainer)d).SetVariableDescriptor(PropertyName, variableDescriptor);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is VariableReferenceFromDevice other))
			{
				return false;
			}
			return ReferenceEquals(other._deviceInfo, _deviceInfo) &&
					string.Equals(other.PropertyName, PropertyName, StringComparison.Ordinal);
		}

		/// <summary>
		/// Hashing only the property name keeps equal references, which share that name, on equal
		/// hashes.
		/// </summary>
		public override int GetHashCode()
		{
			if (PropertyName == null)
			{
				return 0;
			}
			return PropertyName.GetHashCode();
		}

		public override void ClearReference()
		{
			// If the device's type has no property of that name, the device is left unchanged.
			var propertyInfo = _deviceInfo.GetType().GetProperty(PropertyName);
			if (propertyInfo != null)
			{
				propertyInfo.SetValue(_deviceInfo, null);
			}
		}
	}
}
