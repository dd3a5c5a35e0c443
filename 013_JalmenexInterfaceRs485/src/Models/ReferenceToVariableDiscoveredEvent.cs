/*
 * Event reporting that a target object's field refers to a variable, with the variable id and the
 * reference descriptor. The id is checked first, then the field handle, the target and the
 * reference. An empty or null value raises ArgumentNullException, even for the value-type
 * arguments.
 */
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using System;

namespace Jalmenex.InterfaceRs485.Models
{
    public sealed class ReferenceToVariableDiscoveredEvent : DomainEvent
    {
        public Guid VariableUId { get; }
        public object Target { get;  }
        public RuntimeFieldHandle FieldHandle { get;  }
        public BaseReferenceToVariableDescriptor ReferenceToVariable { get; }

        public ReferenceToVariableDiscoveredEvent(Guid variableUId, object target, RuntimeFieldHandle fieldHandle, BaseReferenceToVariableDescriptor referenceToVariable)
        {
            if (Guid.Empty.Equals(variableUId))
                throw new ArgumentNullException(nameof(variableUId));
            if (fieldHandle == default(RuntimeFieldHandle))
                throw new ArgumentNullException(nameof(fieldHandle));
            VariableUId = variableUId;
            Target = target ?? throw new ArgumentNullException(nameof(target));
            FieldHandle = fieldHandle;
            ReferenceToVariable = referenceToVariable ?? throw new ArgumentNullException(nameof(referenceToVariable));
        }
    }
}
