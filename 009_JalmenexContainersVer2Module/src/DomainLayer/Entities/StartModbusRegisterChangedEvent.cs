/*
 * Domain event listing the integer unique IDs of parameters whose start Modbus register changed.
 * The IDs are copied to an array, and only this assembly can create it.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Entities;

public sealed class StartModbusRegisterChangedEvent : DomainEvent
{
	public int[] ParameterUniqueIdentificators { get; }

	internal StartModbusRegisterChangedEvent(IEnumerable<int> parameterUIds)
	{
		ParameterUniqueIdentificators = parameterUIds.ToArray();
	}
}
