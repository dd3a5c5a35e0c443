/*
 * Element store model for labels, tagged "ElementLabel" in snapshots and by its discriminator in
 * JSON.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementLabelStoreModel : BaseElementStoreModel
{
	protected override string ElementType => "ElementLabel";

	public override int Discriminator => (int)ElementDiscriminator.ElementLabel;
}
