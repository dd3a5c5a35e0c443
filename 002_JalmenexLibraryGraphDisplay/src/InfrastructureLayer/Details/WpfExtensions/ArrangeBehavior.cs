/*
 * Attached properties that place a measured element beside a rectangle, given by start and end
 * points, on a canvas of a given size. Setting Arrange to true does the work: the element is
 * measured with no size limit. FindPosition then tries the right, left, top and bottom sides in
 * turn, each PanelMargin away, and the element is arranged at the first spot that fits.
 * CanvasSize, StartPosition and EndPosition are read only at that moment, so they must be set
 * before Arrange becomes true.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public static class ArrangeBehavior
{
	private const double PanelMargin = 10;

	public static readonly DependencyProperty ArrangeProperty =
		DependencyProperty.RegisterAttached(
			"Arrange",
			typeof(bool),
			typeof(ArrangeBehavior),
			new PropertyMetadata(false, OnArrangeChanged)
		);

	public static readonly DependencyProperty CanvasSizeProperty =
		DependencyProperty.RegisterAttached(
			"CanvasSize",
			typeof(Size),
			typeof(ArrangeBehavior),
			new PropertyMetadata(default(Size))
		);

	public static readonly DependencyProperty StartPositionProperty =
		DependencyProperty.RegisterAttached(
			"StartPosition",
			typeof(Point),
			typeof(ArrangeBehavior),
			new PropertyMetadata(default(Point))
		);

	public static readonly DependencyProperty EndPositionProperty =
		DependencyProperty.RegisterAttached(
			"EndPosition",
			typeof(Point),
			typeof(ArrangeBehavior),
			new PropertyMetadata(default(Point))
		);

	public static void SetArrange(UIElement element, bool value)
	{
		element.SetValue(ArrangeProperty, value);
	}

	public static bool GetArrange(UIElement element)
	{
		return (bool)element.GetValue(ArrangeProperty);
	}

	public static void SetCanvasSize(UIElement element, Size value)
	{
		element.SetValue(CanvasSizeProperty, value);
	}

	public static Size GetCanvasSize(UIElement element)
	{
		return (Size)element.GetValue(CanvasSizeProperty);
	}

	public static void SetStartPosition(UIElement element, Point value)
	{
		element.SetValue(StartPositionProperty, value);
	}

	public static Point GetStartPosition(UIElement element)
	{
		return (Point)element.GetValue(StartPositionProperty);
	}

	public static void SetEndPosition(UIElement element, Point value)
	{
		element.SetValue(EndPositionProperty, value);
	}

	public static Point GetEndPosition(UIElement element)
	{
		return (Point)element.GetValue(EndPositionProperty);
	}

	private static void OnArrangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		if (d is not UIElement uiElement)
			return;

		// Only a change to true arranges. Setting true while the value is already true raises no
		// change, so re-arranging needs a toggle through false.
		if ((bool)e.NewValue == false)
			return;

		var canvasSize = GetCanvasSize(uiElement);
		var startPosition = GetStartPosition(uiElement);
		var endPosition = GetEndPosition(uiElement);
		// Infinite available size makes DesiredSize report the element's natural size, which every
		// candidate rectangle uses.
		uiElement.Measure(new Size(
			double.PositiveInfinity,
			double.PositiveInfinity
		));
		var foundPosition = FindPosition(uiElement, startPosition, endPosition, canvasSize);
		uiElement.Arrange(foundPosition);
	}

	private static Rect FindPosition(UIElement uiElement, Point startPosition, Point endPosition, Size canvasSize)
	{
		Rect CreatePosition(double x, double y) =>
			new(x, y, uiElement.DesiredSize.Width, uiElement.DesiredSize.Height);

		// First choice is right of the rectangle, with the element's bottom at EndPosition.Y. If
		// that rises above the canvas top, its top is put at StartPosition.Y instead. For example,
		// EndPosition.Y 50 and height 120 give y = -70, so the start Y is used.
		var position = CreatePosition(endPosition.X + PanelMargin, endPosition.Y - uiElement.DesiredSize.Height);
		if (position.Right <= canvasSize.Width)
			return position.Y >= 0
				? position
				: CreatePosition(endPosition.X + PanelMargin, startPosition.Y);

		position = CreatePosition(startPosition.X - PanelMargin - uiElement.DesiredSize.Width, endPosition.Y - uiElement.DesiredSize.Height);
		if (position.X >= 0)
			return position.Y >= 0
				? position
				: CreatePosition(startPosition.X - PanelMargin - uiElement.DesiredSize.Width, startPosition.Y);

		// Third choice is above the rectangle, starting at StartPosition.X. It is shifted left to
		// end at EndPosition.X when it would pass the right edge.
		position = CreatePosition(startPosition.X, startPosition.Y - PanelMargin - uiElement.DesiredSize.Height);
		if (position.Y >= 0)
			return position.Right <= canvasSize.Width
				? position
				: CreatePosition(endPosition.X - uiElement.DesiredSize.Width, startPosition.Y - PanelMargin - uiElement.DesiredSize.Height);

		position = CreatePosition(startPosition.X, endPosition.Y + PanelMargin);
		if (position.Bottom <= canvasSize.Height)
			return position.Right <= canvasSize.Width
				? position
				: CreatePosition(endPosition.X - uiElement.DesiredSize.Width, endPosition.Y + PanelMargin);

		// When no side fits, an empty Rect at the origin is returned, so the element is arranged
		// at (0,0) with zero size.
		return default;
	}
}
