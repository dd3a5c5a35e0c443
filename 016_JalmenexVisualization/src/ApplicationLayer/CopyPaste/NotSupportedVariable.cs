using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.ApplicationLayer.CopyPaste
{
    /// <summary>
    /// Stands for a pasted variable the project could not take; properties bound to it fall back
    /// to their defaults.
    /// </summary>
    internal sealed class NotSupportedVariable : IVariableDescriptor
    {
        public static NotSupportedVariable Instance { get; } = new();

        private NotSupportedVariable() { }

        public string NameVariable => string.Empty;
        public Guid UniqueId => Guid.Empty;
        public Guid OwnerUniqueId => Guid.Empty;
        public VariableType TypeVariable => VariableType.Non;
        public bool IsEmpty => true;
        public bool IsUsedInProject => false;
        public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor) { }
        public int RemoveExternalReference(object target) => 0;
        public void RemoveVariableReferenceByPropertyName(object target, string propertyName) { }
        public void RemoveAllVariableReferences(object target) { }
        public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference) { }
        public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences() => Enumerable.Empty<BaseReferenceToVariableDescriptor>();
        public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target) => null;
        public IRealVariable GetVariable(ProgramCode program) => throw new NotSupportedException();
    }
}
