/*
 * Element store model for boolean inputs, tagged "ElementBooleanInput" in snapshots and by its
 * discriminator in JSON.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementBooleanInputStoreModel : BaseElementStoreModel
{
	protected override string ElementType => "ElementBooleanInput";

	public override int Discriminator => (int)ElementDiscriminator.ElementBooleanInput;
}
