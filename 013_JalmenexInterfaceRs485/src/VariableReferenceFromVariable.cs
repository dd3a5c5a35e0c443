/*
 * Reference from a property of an RS-485 variable, owned by a device, to a program variable
 * descriptor. Besides the normal constructor, FromSnapshot rebuilds a reference from a snapshot
 * without its device. When the snapshot names an owner device, it raises a domain event carrying
 * that id, the new reference and a handle to the _deviceInfo field. Equality uses identity of the
 * variable object plus an ordinal match of the property name.
 */
using System;
using System.Reflection;
using Jalmenex.General;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ProgrammableRelay;
using IVariableDescriptorContainer = Jalmenex.ProgrammableRelay.IVariableDescriptorContainer;

namespace Jalmenex.InterfaceRs485
{
	[Serializable]
	sealed class VariableReferenceFromVariable
		: BaseVariableRefFromMasterModbus, ICopyVariableReferenceTo
	{
		readonly IRs485VariableInfo _variableInfo;

		public VariableReferenceFromVariable(
			IRs485VariableInfo variableInfo,
			string propertyName,
			BaseRs485DeviceModel deviceInfo,
			ReferenceToDocumentType referenceType,
			ReferenceAction referenceDirection)
			: base(deviceInfo, propertyName, referenceType, referenceDirection)
		{
			_variableInfo = variableInfo;
		}

		VariableReferenceFromVariable(VariableReferenceFromVariableSnapshot snapshot)
			: base(
				  snapshot.PropertyName,
				  snapshot.ReferenceType,
				  snapshot.ReferenceDirection)
		{
			_variableInfo = snapshot.VariableInfo;
		}

		internal static VariableReferenceFromVariable FromSnapshot(VariableReferenceFromVariableSnapshot snapshot)
		{
			var v = new VariableReferenceFromVariable(snapshot);
			// An empty Guid means no owner device, so no event is raised and _deviceInfo stays
			// null.
			if (snapshot.OwnerDevice != Guid.Empty)
			{
				var fieldInfo = typeof(VariableReferenceFromVariable).GetField("_deviceInfo", BindingFlags.NonPublic | BindingFlags.Instance);
				// If the field lookup finds nothing, a default RuntimeFieldHandle is sent instead.
				DomainEvents.Raise(new ReferenceToRs485DeviceDiscoveredEvent(snapshot.OwnerDevice, v, fieldInfo?.FieldHandle ?? default(RuntimeFieldHandle)));
			}
			return v;
		}

		public override void ClearReference()
		{
			// The property is looked up on the variable's runtime type, and if it is absent
			// nothing is changed.
			var propertyInfo = _variableInfo.GetType().GetProperty(PropertyName);
			if (propertyInfo != null)
			{
				propertyInfo.SetValue(_variableInfo, null);
			}
		}

		public override string GetPath()
		{
			var interfaceName = _deviceInfo.GetInterfaceModel();
			return string.Format(Properties.Resources.String6, interfaceName, _deviceInfo.Name, _variableInfo.Name);
		}

		public override bool EqualsTarget(object target)
		{
			return ReferenceEquals(_variableInfo, target);
		}

		public void CopyTo(IVariableDescriptor variableDescriptor)
		{
			var vi = (IVariableDescriptorContainer)_variableInfo;
			if (vi == null) {
				throw new InvalidOperationException();
			}
			vi.SetVariableDescriptor(PropertyName, variableDescriptor);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is VariableReferenceFromVariable other))
			{
				return false;
			}
			return ReferenceEquals(other._variableInfo, _variableInfo) &&
					string.Equals(other.PropertyName, PropertyName, StringComparison.Ordinal);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Combines the variable's hash, scaled by 397, with the property name's hash;
				// unchecked lets the product wrap instead of overflowing.
				return ((_variableInfo != null ? _variableInfo.GetHashCode() : 0)*397) ^
						(PropertyName != null ? PropertyName.GetHashCode() : 0);
			}
		}
	}
}
