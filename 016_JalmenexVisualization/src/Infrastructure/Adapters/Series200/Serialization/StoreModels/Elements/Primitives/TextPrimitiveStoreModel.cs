/*
 * Flat form of a text primitive. The text and its X, Y, Width and Height box are copied field by
 * field to and from TextPrimitiveSnapshot, with no conversion.
 */
using Jalmenex.Visualization.Elements.Elements.Primitives;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;

public class TextPrimitiveStoreModel : BasePrimitiveStoreModel
{
	/// <summary>
	/// Declared non-nullable, but default! only silences the warning, so a JSON object without Text
	/// leaves it null.
	/// </summary>
	public string Text { get; init; } = default!;

	public float X { get; init; }

	public float Y { get; init; }

	public float Width { get; init; }

	public float Height { get; init; }

	public override int Discriminator => (int)PrimitivesDiscriminator.Text;

	internal static TextPrimitiveStoreModel From(TextPrimitiveSnapshot snapshot)
	{
		return new TextPrimitiveStoreModel
		{
			Text = snapshot.Text,
			X = snapshot.X,
			Y = snapshot.Y,
			Width = snapshot.Width,
			Height = snapshot.Height
		};
	}

	public TextPrimitiveSnapshot CreatePrimitiveSnapshot()
	{
		return new TextPrimitiveSnapshot(Text, X, Y, Width, Height);
	}
}
