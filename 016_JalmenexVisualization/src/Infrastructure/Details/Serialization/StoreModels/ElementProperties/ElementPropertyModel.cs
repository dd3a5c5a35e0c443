/*
 * Stores an element property's metadata in a flat, serializable form and rebuilds the snapshot
 * from it. BaseElementPropertyStoreModel gives property store models a Discriminator, which each
 * concrete subclass supplies.
 */
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

public abstract class BaseElementPropertyStoreModel : IDiscriminator
{
    public abstract int Discriminator { get; }
}

public class ElementPropertyStoreModel 
{
	public string Name { get; init; }
	public string DisplayName { get; init; }
	public string Description { get; init; }
	public string Category { get; init; }
	public bool IsReadOnly { get; init;  }
	public int DataType { get; init; }
	public object DefaultValue { get; init; }
	public PropertyValidatorStoreModel? Validator { get; init; }
    
	/// <summary>
	/// Stores DataType as its integer value. The validator is converted only when one is present;
	/// otherwise Validator stays null.
	/// </summary>
	internal static ElementPropertyStoreModel From(ElementPropertySnapshot snapshot)
	{
		return new ElementPropertyStoreModel
		{
            Name = snapshot.Name,
            DisplayName = snapshot.DisplayName,
            Description = snapshot.Description,
            Category = snapshot.Category,
			DataType = (int)snapshot.DataType,
            DefaultValue = snapshot.DefaultValue,
			IsReadOnly = snapshot.IsReadOnly,
			Validator = snapshot.Validator != null ? PropertyValidatorStoreModel.From(snapshot.Validator) : null,
		};
	}

	public ElementPropertySnapshot CreatePropertySnapshot()
	{
		// Enum.ToObject turns the stored integer back into VariableType without a range check, so
		// a number with no matching member passes through as is. A null Validator yields a null
		// validator snapshot.
		return new ElementPropertySnapshot(Name, DisplayName, Description, Category, IsReadOnly, (VariableType)Enum.ToObject(typeof(VariableType), DataType), DefaultValue, Validator?.CreateValidatorSnapshot());
	}
}
