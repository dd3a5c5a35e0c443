/*
 * Element store model for combo boxes, tagged "ElementComboBox" in snapshots and by its
 * discriminator in JSON.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementComboBoxStoreModel : BaseElementStoreModel
{
	protected override string ElementType => "ElementComboBox";

	public override int Discriminator => (int)ElementDiscriminator.ElementComboBox;
}
