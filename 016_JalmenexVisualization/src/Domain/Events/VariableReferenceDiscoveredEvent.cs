/*
 * Domain event holding what is needed to fill a variable field later: the variable's id, the
 * object to write to, and a runtime handle to that field.
 */
using Jalmenex.General;
using System;

namespace Jalmenex.Visualization.Domain.Events
{
	public sealed class VariableReferenceDiscoveredEvent : DomainEvent
	{
		public Guid VariableUId { get; }
		public object Target { get; }
		public RuntimeFieldHandle FieldHandle { get; }


		public VariableReferenceDiscoveredEvent(Guid variableUId, RuntimeFieldHandle fieldHandle, object target)
		{
			VariableUId = variableUId;
			FieldHandle = fieldHandle;
			Target = target;
		}
	}
}
