using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using System;
using System.Collections.Generic;


namespace Jalmenex.InterfaceRs485.Models
{
    /// <summary>
    /// Placeholder for a variable reference that could not be resolved. Every read and every
    /// reference operation throws ObjeсtWasNotResolvedException, including IsEmpty and
    /// GetReferences, so callers cannot treat it as an empty variable.
    /// </summary>
    public sealed class NotResolvedVariableDescriptor : IVariableDescriptor, IVariableStorage
    {
        internal NotResolvedVariableDescriptor() { }

        public IRealVariable GetVariable(ProgramCode program) { throw new ObjeсtWasNotResolvedException(); }

        public string NameVariable { get { throw new ObjeсtWasNotResolvedException(); } }

        public Guid UniqueId { get { throw new ObjeсtWasNotResolvedException(); } }

        public Guid OwnerUniqueId { get { throw new ObjeсtWasNotResolvedException(); } }

        public VariableType TypeVariable { get { throw new ObjeсtWasNotResolvedException(); } }

        public bool IsEmpty { get { throw new ObjeсtWasNotResolvedException(); } }

        public bool IsUsedInProject { get { throw new ObjeсtWasNotResolvedException(); } }

        public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor) { throw new ObjeсtWasNotResolvedException(); }

        public int RemoveExternalReference(object target) { throw new ObjeсtWasNotResolvedException(); }

        public void RemoveVariableReferenceByPropertyName(object target, string propertyName)
        { throw new ObjeсtWasNotResolvedException(); }

        public void RemoveAllVariableReferences(object target) { throw new ObjeсtWasNotResolvedException(); }

        public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference) { throw new ObjeсtWasNotResolvedException(); }

        public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences() { throw new ObjeсtWasNotResolvedException(); }

        public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target) { throw new ObjeсtWasNotResolvedException(); }
    }
}
