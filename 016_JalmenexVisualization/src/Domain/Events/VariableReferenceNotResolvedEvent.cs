using System.Linq.Expressions;
using System.Reflection;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;

namespace Jalmenex.Visualization.Domain.Events
{
	/// <summary>
	/// Raised when a property refers to a variable known only by its id; the handler sets the field
	/// (FieldHandle) on Target to the variable, or to DefaultPropertyValue when there is none.
	/// </summary>
	public sealed class VariableReferenceNotResolvedEvent : DomainEvent
	{
		public Guid VariableUId { get; }
		public RuntimeFieldHandle FieldHandle { get; }
		public object Target { get; }
		public object DefaultPropertyValue { get; }

		public VariableReferenceNotResolvedEvent(Guid variableUId, Expression<Func<BasePropertyElement, object>> field, object target, object defaultPropertyValue)
		{
			VariableUId = variableUId;
			var body = field.Body is UnaryExpression unary ? unary.Operand : field.Body;
			FieldHandle = ((FieldInfo)((MemberExpression)body).Member).FieldHandle;
			Target = target;
			DefaultPropertyValue = defaultPropertyValue;
		}
	}

	/// <summary>
	/// Sets each unresolved reference to the host's variable of that id, or to the property's
	/// default when the project has no such variable any more.
	/// </summary>
	public sealed class VariableReferenceNotResolvedEventHandler
	{
		private readonly IHostContract _host;

		public VariableReferenceNotResolvedEventHandler(IHostContract host)
		{
			_host = host ?? throw new ArgumentNullException(nameof(host));
		}

		public void Handle(VariableReferenceNotResolvedEvent ev)
		{
			var variable = _host.GetVariableDescriptor(ev.VariableUId);
			FieldInfo.GetFieldFromHandle(ev.FieldHandle).SetValue(ev.Target, (object)variable ?? ev.DefaultPropertyValue);
		}
	}

	/// <summary>
	/// Raised when a field refers to a screen known only by its id, to be set once all screens are
	/// loaded.
	/// </summary>
	public sealed class ScreenDeviceDiscoveredEvent : DomainEvent
	{
		public Guid ScreenDeviceUId { get; }
		public RuntimeFieldHandle FieldHandle { get; }
		public object Target { get; }

		public ScreenDeviceDiscoveredEvent(Guid screenDeviceUId, RuntimeFieldHandle fieldHandle, object target)
		{
			ScreenDeviceUId = screenDeviceUId;
			FieldHandle = fieldHandle;
			Target = target;
		}
	}
}
