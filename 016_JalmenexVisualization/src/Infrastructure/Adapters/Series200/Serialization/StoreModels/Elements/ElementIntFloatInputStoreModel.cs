/*
 * Element store model tagged "ElementIntFloatInput" in snapshots, while its JSON discriminator is
 * the ElementIntFloat member.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;

public class ElementIntFloatInputStoreModel : BaseElementStoreModel
{
	protected override string ElementType => "ElementIntFloatInput";

	public override int Discriminator => (int)ElementDiscriminator.ElementIntFloat;
}
