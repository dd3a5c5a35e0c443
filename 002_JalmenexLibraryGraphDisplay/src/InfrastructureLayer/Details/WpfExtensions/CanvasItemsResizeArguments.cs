/*
 * Read-only pair of a new bounding rectangle and a reference point for resizing canvas items,
 * which can be deconstructed into both values.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public struct CanvasItemsResizeArguments(Rect newDimensions, Point relativePoint)
{
	public Rect NewDimensions { get; } = newDimensions;

	public Point RelativePoint { get; } = relativePoint;

	public void Deconstruct(out Rect newDimensions, out Point relativePoint)
	{
		newDimensions = NewDimensions;
		relativePoint = RelativePoint;
	}
}
