/*
 * Draws a 3-pixel blue line along the top or bottom edge of an adorned element to mark where a
 * dropped row would be inserted.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

internal class RowDropInsertionAdorner : Adorner
{
	private readonly bool _isAbove;
	private readonly Pen _pen;

	public RowDropInsertionAdorner(UIElement adornedElement, bool isAbove) : base(adornedElement)
	{
		_isAbove = isAbove;
		_pen = new Pen(Brushes.DodgerBlue, 3);
		_pen.Freeze();
		// Not hit-testable, so mouse and drag events pass through the line to the elements beneath
		// it.
		IsHitTestVisible = false;
	}

	protected override void OnRender(DrawingContext drawingContext)
	{
		base.OnRender(drawingContext);
		var y = _isAbove ? 0 : AdornedElement.RenderSize.Height;
		drawingContext.DrawLine(_pen, new Point(0, y), new Point(AdornedElement.RenderSize.Width, y));
	}
}
