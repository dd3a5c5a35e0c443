/*
 * Stores a screen shape on the loop: its version, id, position, size, optional background image
 * and a property part. The property part nests the screen device and its list transitions, each
 * converted by its own store model. Saving or restoring a shape therefore walks the whole nested
 * structure.
 */
using System.Drawing;
using Jalmenex.Visualization.Entities;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

public class ScreenShapePropertyStoreModel
{
	public ScreenDeviceStoreModel ScreenDevice { get; init; }
	public ListTransitionStoreModel ListTransition { get; init; }

	internal static ScreenShapePropertyStoreModel From(ScreenShapePropertySnapshot snapshot)
	{
		return new ScreenShapePropertyStoreModel
		{
			ScreenDevice = ScreenDeviceStoreModel.From(snapshot.ScreenDeviceSnapshot),
			ListTransition = ListTransitionStoreModel.From(snapshot.ListTransitionsSnapshot),
		};
	}

	public ScreenShapePropertySnapshot CreateShapePropertySnapshot()
	{
		// The snapshot takes the transitions first and the device second, the reverse of the order
		// used in From.
		return new ScreenShapePropertySnapshot(ListTransition.CreateListTransitionsSnapshot(), this.ScreenDevice.CreateScreenDeviceSnapshot());
	}
}

public class ScreenShapeStoreModel
{
    public int Version { get; init; }
    public Guid UniqueId { get; init; }
    public ScreenShapePropertyStoreModel Property { get; init; }
    /// <summary>
    /// Position and size are float coordinates, stored exactly as the snapshot gives them.
    /// </summary>
    public float X { get; init; }
    public float Y { get; init; }
    public float Width { get; init; }
    public float Height { get; init; }
    /// <summary>
    /// Background is optional; null passes through in both directions.
    /// </summary>
    public Image? Background { get; init; }
    
    internal static ScreenShapeStoreModel From(ScreenShapeSnapshot snapshot)
    {
        return new ScreenShapeStoreModel
        {
            Version = snapshot.Version,
            UniqueId = snapshot.UniqueId,
            Property = ScreenShapePropertyStoreModel.From(snapshot.PropertySnapshot),
            X = snapshot.X,
            Y = snapshot.Y,
            Width = snapshot.Width,
            Height = snapshot.Height,
            Background = snapshot.Background
        };
    }

    public ScreenShapeSnapshot CreateScreenShapeSnapshot()
    {
        return new ScreenShapeSnapshot(Version, UniqueId, Property.CreateShapePropertySnapshot(), X, Y, Width, Height, Background);
    }
}
