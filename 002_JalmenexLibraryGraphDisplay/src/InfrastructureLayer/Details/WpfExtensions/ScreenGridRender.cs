/*
 * Draws a dot grid over a given area while ShowGrid is on, with one dot at every GridStep in both
 * directions from the origin.
 */
using System.Windows.Media;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

internal sealed class ScreenGridRender
{
	public double GridStep { get; set; } = 10;
	public double DotRadius { get; set; } = 0.75;
	public Brush DotBrush { get; set; } = Brushes.Gray;
	public bool ShowGrid { get; set; }

	public void Render(DrawingContext dc, System.Windows.Size size)
	{
		// Steps below 2 draw nothing, which also keeps a zero or negative step from looping
		// forever.
		if(!ShowGrid || GridStep < 2) return;
		for(var i = 0.0; i <= size.Width; i += GridStep)
		for(var j = 0.0; j <= size.Height; j += GridStep)
			dc.DrawEllipse(DotBrush, null, new System.Windows.Point(i, j), DotRadius, DotRadius);
	}
}
