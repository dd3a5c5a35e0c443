/*
 * Three store models save element property values of different kinds. Each pairs the shared
 * ElementPropertyStoreModel with its own value fields. From flattens a snapshot into the model and
 * CreatePropertySnapshot rebuilds it, so the two must read and write the same fields. Each model
 * overrides Discriminator with its own constant: 4, 2 or 3.
 */
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Elements.ElementProperties;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.ElementProperties;

public class PropertyConstantStoreModel : BaseElementPropertyStoreModel
{
	public ElementPropertyStoreModel ElementProperty { get; init; }
    public override int Discriminator => 4;
    /// <summary>
    /// Value is typed as object and passes through both directions without conversion.
    /// </summary>
    public object Value { get; init; }
    
    internal static PropertyConstantStoreModel From(PropertyConstantSnapshot snapshot)
	{
		return new PropertyConstantStoreModel { ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot), Value = snapshot.Value};
	}

	public PropertyConstantSnapshot CreatePropertySnapshot()
	{
		return new PropertyConstantSnapshot(ElementProperty.CreatePropertySnapshot(), Value);
	}
}

public class PropertyListStringStoreModel : BaseElementPropertyStoreModel
{
	public ElementPropertyStoreModel ElementProperty { get; init; }
    public override int Discriminator => 2;
    /// <summary>
    /// The list-string value is split into its ushort value and its variable id, and the two are
    /// rejoined into a PropertyValueObject&lt;ushort&gt; on restore.
    /// </summary>
    public ushort UshortValue { get; init; }
	public Guid VariableId { get; init; }
    /// <summary>
    /// Keys and values travel as two separate arrays, read from the snapshot and passed back to it
    /// without any change here.
    /// </summary>
    public ushort[] StringListKeys { get; init; }
    public string[] StringlistValues { get; init; }

    internal static PropertyListStringStoreModel From(PropertyListStringSnapshot snapshot)
	{
		return new PropertyListStringStoreModel
		{
			ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot),
			UshortValue = snapshot.PropertyValue.Value,
			VariableId = snapshot.PropertyValue.VariableId,
			StringListKeys = snapshot.StringListKeys,
			StringlistValues = snapshot.StringlistValues
		};
	}

	public PropertyListStringSnapshot CreatePropertySnapshot()
	{
		return new PropertyListStringSnapshot(ElementProperty.CreatePropertySnapshot(), new PropertyValueObject<ushort>(UshortValue, VariableId), StringListKeys, StringlistValues);
	}
}

public class PropertyVariableStoreModel :BaseElementPropertyStoreModel
{
    public ElementPropertyStoreModel ElementProperty { get; init; }
    public override int Discriminator => 3;
    /// <summary>
    /// Holds a boolean value together with its variable id. CreatePropertySnapshot rejoins them as
    /// a PropertyValueObject&lt;bool&gt;.
    /// </summary>
    public bool BoolValue { get; init; }
	public Guid VariableId { get; init; }

    internal static PropertyVariableStoreModel From(PropertyVariableSnapshot snapshot)
	{
		return new PropertyVariableStoreModel { ElementProperty = ElementPropertyStoreModel.From(snapshot.ElementPropertySnapshot) ,BoolValue = snapshot.PropertyValue.Value, VariableId = snapshot.PropertyValue.VariableId};
	}

	public PropertyVariableSnapshot CreatePropertySnapshot()
	{
		return new PropertyVariableSnapshot(ElementProperty.CreatePropertySnapshot(), new PropertyValueObject<bool>(BoolValue, VariableId));
	}
}
