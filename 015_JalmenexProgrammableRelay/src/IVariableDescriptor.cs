using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay;

public interface IVariableDescriptor : IVariableStorage
{
    string NameVariable { get; }

    System.Guid UniqueId { get; }

    System.Guid OwnerUniqueId { get; }

    VariableType TypeVariable { get; }

    bool IsEmpty { get; }

    bool IsUsedInProject { get; }

    /// <summary>
    /// Добавляет ссылку к списку ссылок
    /// </summary>
    void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor);

    /// <summary>
    /// CAUTION: DO NOT USE FROM LOGICS! Removes all external references.
    /// </summary>
    /// <param name="target">Target object of external reference to remove.
    /// If target = null references removes from all targets.</param>
    /// <returns>Count of unbinded references.</returns>
    int RemoveExternalReference(object target);

    /// <summary>
    /// CAUTION: DO NOT USE FROM LOGICS!
    /// </summary>
    void RemoveVariableReferenceByPropertyName(object target, string propertyName);

    /// <summary>
    /// CAUTION: DO NOT USE FROM LOGICS!
    /// </summary>
    void RemoveAllVariableReferences(object target);

    void RemoveVariableReference(BaseReferenceToVariableDescriptor reference);

    IEnumerable<BaseReferenceToVariableDescriptor> GetReferences();

    BaseReferenceToVariableDescriptor FindReferenceByTarget(object target);
}
