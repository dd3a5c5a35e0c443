/*
 * Element store model for clocks, tagged "ElementClock" in snapshots and by its discriminator in
 * JSON.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementClockStoreModel : BaseElementStoreModel
{
	protected override string ElementType => "ElementClock";

	public override int Discriminator => (int)ElementDiscriminator.ElementClock;
}
