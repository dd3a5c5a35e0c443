/*
 * Implements both the descriptor and the storage contracts, and every member throws
 * ObjectWasNotResolvedException. The object can therefore sit in a field of either type, while any
 * lookup of a program variable, name, ids, type or usage, and any change to its reference list,
 * fails on the spot.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using System;
using System.Collections.Generic;


namespace Jalmenex.InterfaceRs485.Models
{
    /// <summary>
    /// Placeholder for a variable reference that could not be resolved. Every read and every
    /// reference operation throws ObjectWasNotResolvedException, including IsEmpty and
    /// GetReferences, so callers cannot treat it as an empty variable.
    /// </summary>
    public sealed class NotResolvedVariableDescriptor : IVariableDescriptor, IVariableStorage
    {
        /// <summary>
        /// Internal and without state, so only this assembly creates instances.
        /// </summary>
        internal NotResolvedVariableDescriptor() { }

        /// <summary>
        /// Resolving against a program fails too, so no ProgramCode can get a real variable through
        /// this object.
        /// </summary>
        public IRealVariable GetVariable(ProgramCode program) { throw new ObjectWasNotResolvedException(); }

        public string NameVariable { get { throw new ObjectWasNotResolvedException(); } }

        public Guid UniqueId { get { throw new ObjectWasNotResolvedException(); } }

        public Guid OwnerUniqueId { get { throw new ObjectWasNotResolvedException(); } }

        public VariableType TypeVariable { get { throw new ObjectWasNotResolvedException(); } }

        public bool IsEmpty { get { throw new ObjectWasNotResolvedException(); } }

        public bool IsUsedInProject { get { throw new ObjectWasNotResolvedException(); } }

        public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor) { throw new ObjectWasNotResolvedException(); }

        /// <summary>
        /// Throws before any count exists, so a caller gets no number of removed references back.
        /// </summary>
        public int RemoveExternalReference(object target) { throw new ObjectWasNotResolvedException(); }

        public void RemoveVariableReferenceByPropertyName(object target, string propertyName)
        { throw new ObjectWasNotResolvedException(); }

        public void RemoveAllVariableReferences(object target) { throw new ObjectWasNotResolvedException(); }

        public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference) { throw new ObjectWasNotResolvedException(); }

        /// <summary>
        /// Throws instead of returning an empty sequence, so a loop over the references stops at
        /// its first step.
        /// </summary>
        public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences() { throw new ObjectWasNotResolvedException(); }

        public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target) { throw new ObjectWasNotResolvedException(); }
    }
}
