/*
 * Element store model for dynamic text, tagged "ElementDynamicText" in snapshots and by its
 * discriminator in JSON.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementDynamicTextStoreModel : BaseElementStoreModel
{
	protected override string ElementType => "ElementDynamicText";

	public override int Discriminator => (int)ElementDiscriminator.ElementDynamicText;
}
