/*
 * Flat form of a custom-path primitive. Nevron NPointF points become System.Drawing PointF values
 * and back, while the point-type bytes pass through unchanged in both directions.
 */
using System.Drawing;
using Nevron.GraphicsCore;
using Jalmenex.Visualization.Elements.Elements.Primitives;

namespace Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements.Primitives;

public class CustomPathPrimitiveStoreModel : BasePrimitiveStoreModel
{
	public PointF[] Points
	{
		get;
		init;
	} = default!;

	/// <summary>
	/// Kept as byte[], which System.Text.Json writes as a Base64 string rather than as an array of
	/// numbers.
	/// </summary>
	public byte[] PointTypes
	{
		get;
		init;
	} = default!;

	public override int Discriminator => (int)PrimitivesDiscriminator.CustomPath;

	internal static CustomPathPrimitiveStoreModel From(CustomPathPrimitiveSnapshot snapshot)
	{
		return new CustomPathPrimitiveStoreModel
		{
			Points = snapshot.Points.Select(item => item.ToPointF()).ToArray(),
			PointTypes = snapshot.PointTypes
		};
	}

	public CustomPathPrimitiveSnapshot CreatePrimitiveSnapshot()
	{
		return new CustomPathPrimitiveSnapshot(Points.Select(item => new NPointF(item)), PointTypes);
	}
}
