/*
 * A null-object variable exposed through the single Instance property. It reports IsEmpty as true,
 * takes its display name from resources, and has a type made by casting -1 to VariableType. Adding
 * and removing references does nothing, GetReferences yields nothing, and RemoveExternalReference
 * returns 0. GetVariable and FindReferenceByTarget throw NotSupportedException.
 */
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;

// ReSharper disable once CheckNamespace
namespace Jalmenex.ContainersVer2Module.DomainLayer.Entities;

public sealed class EmptyVariable : IVariableDescriptor, IVariableStorage
{
	private EmptyVariable()
	{
	}

	/// <summary>
	/// The private constructor and private setter leave this as the only instance callers can
	/// obtain.
	/// </summary>
	public static IVariableDescriptor Instance { get; private set; } = new EmptyVariable();

	public string NameVariable { get; } = Resources.EmptyVariable;

	public VariableType TypeVariable { get; } = (VariableType)(-1);

	public bool IsEmpty { get; } = true;

	public Jalmenex.General.Interfaces.IRealVariable GetVariable(ProgramCode program)
	{
		throw new System.NotSupportedException();
	}

	/// <summary>
	/// These properties are never assigned, so they keep their type defaults.
	/// </summary>
	public System.Guid UniqueId { get; }

	public System.Guid OwnerUniqueId { get; }

	public bool IsUsedInProject { get; }

	public void AddVariableReference(BaseReferenceToVariableDescriptor referenceToVariableDescriptor)
	{
	}

	public int RemoveExternalReference(object target)
	{
		return 0;
	}

	public void RemoveVariableReferenceByPropertyName(object target, string propertyName)
	{
	}

	public void RemoveAllVariableReferences(object target)
	{
	}

	public void RemoveVariableReference(BaseReferenceToVariableDescriptor reference)
	{
	}

	public IEnumerable<BaseReferenceToVariableDescriptor> GetReferences()
	{
		yield break;
	}

	public BaseReferenceToVariableDescriptor FindReferenceByTarget(object target)
	{
		throw new System.NotSupportedException();
	}

	/// <summary>
	/// Returns the resource name so lists that display the object show the empty-variable text.
	/// </summary>
	public override string ToString()
	{
		return NameVariable;
	}
}
