/*
 * Carries the angle for rotating canvas items.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public struct CanvasItemsRotateArguments(double angle)
{
	public double Angle { get; } = angle;
}
