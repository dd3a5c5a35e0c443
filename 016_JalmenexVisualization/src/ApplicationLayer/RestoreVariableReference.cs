/*
 * Completes a deferred field assignment: it looks up the event's variable id in the host and
 * writes the descriptor, by reflection, into the named field of the target object.
 */
using Jalmenex.Visualization.Domain.Events;
using System;
using System.Reflection;
using IHostContract = Jalmenex.ExternalInterfaces.IHostContract;

namespace Jalmenex.Visualization.ApplicationLayer
{
	public sealed class RestoreVariableReference
	{
		private readonly IHostContract _host;


		public RestoreVariableReference(IHostContract host)
		{
			_host = host ?? throw new ArgumentNullException(nameof(host));
		}

		public void Handle(VariableReferenceDiscoveredEvent ev)
		{
			var variable = _host.GetVariableDescriptor(ev.VariableUId);
			// An unknown id throws instead of leaving the field unset.
			if (variable == null)
				throw new InvalidOperationException();

			FieldInfo.GetFieldFromHandle(ev.FieldHandle).SetValue(ev.Target, variable);
		}
	}
}
