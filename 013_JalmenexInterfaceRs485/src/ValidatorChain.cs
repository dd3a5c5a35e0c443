/*
 * Supplies validator chains for RS-485 devices and variables. Each chain is built on first request
 * and cached in a non-serialized field, so a deserialized instance rebuilds its chains on next
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Validators;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485
{
	[Serializable]
	public abstract class ValidatorChainBaseProxy : IValidatorChain
	{
		[NonSerialized] protected BaseValidator<IRs485VariableInfo> _variableValidator;
		[NonSerialized] protected BaseValidator<IRs485DeviceInfo> _deviceValidator;
		public abstract BaseValidator<IRs485VariableInfo> GetVariableValidator();
		public BaseValidator<IRs485DeviceInfo> GetDeviceValidator()
		{
			// Validators nest in the order name, address, attempts, polling, timeout, registers
			// per request, with null as the innermost argument.
			return _deviceValidator ?? (_deviceValidator = new Jalmenex.ExternalInterfaces.Rs485DeviceNameValidator(
				new Rs485DeviceAddressValidator(
					new Rs485DeviceAttemptsValidator(
						new Rs485DevicePollingValidator(
							new Rs485DeviceTimeoutValidator(
								new Rs485RegistersPerRequestCountValidator(
									null)))))));
		}
	}

	[Serializable]
	sealed class ValidatorChainProxy : ValidatorChainBaseProxy
	{
		readonly List<StorageDescription> _networkStorages;

		public ValidatorChainProxy(IEnumerable<StorageDescription> networkStorages)
		{
			// Copying to a list throws ArgumentNullException for a null argument. Register ranges
			// are computed once, on the first variable validator request.
			_networkStorages = networkStorages.ToList();
		}
		public override BaseValidator<IRs485VariableInfo> GetVariableValidator()
		{
			return _variableValidator ?? (_variableValidator = new NetworkVariableAddressValidator(
				new ModbusRegisterRangeValidator(
					_networkStorages.GetModbusRegisterRanges(),
					new NetworkVariableBitValidator(
						null))));
		}
	}
}
