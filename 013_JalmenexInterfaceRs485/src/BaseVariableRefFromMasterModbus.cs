/*
 * Abstract base for Modbus-master variable references that adds the RS-485 device model a
 * reference belongs to on top of the property-based reference kept by the base class.
 */
using System;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485
{
	[Serializable]
	abstract class BaseVariableRefFromMasterModbus : BaseVariableReferenceFromProperty
	{
		protected readonly BaseRs485DeviceModel _deviceInfo;

		/// <summary>
		/// Leaves _deviceInfo null; only the other constructor sets it.
		/// </summary>
		protected BaseVariableRefFromMasterModbus(
			string propertyName,
			ReferenceToDocumentType referenceType,
			ReferenceAction referenceDirection)
			: base(propertyName, referenceType, referenceDirection)
		{
		}

		protected BaseVariableRefFromMasterModbus(
			BaseRs485DeviceModel deviceInfo,
			string propertyName,
			ReferenceToDocumentType referenceType,
			ReferenceAction referenceDirection)
			: base(propertyName, referenceType, referenceDirection)
		{
			_deviceInfo = deviceInfo;
		}
	}
}
