/*
 * Element store model for buttons, tagged "ElementButton" in snapshots and by its discriminator in
 * JSON.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public sealed class ElementButtonStoreModel : BaseElementStoreModel
{
	protected override string ElementType => "ElementButton";

	public override int Discriminator => (int)ElementDiscriminator.ElementButton;
}
