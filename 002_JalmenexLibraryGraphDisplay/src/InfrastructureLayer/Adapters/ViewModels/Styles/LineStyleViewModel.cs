/*
 * Builds the preview geometry for a line control. A straight line is two points across the full
 * width at mid-height. A broken line is a four-point step whose segment lengths are fixed at 30
 * units. Height may be NaN, and the helpers treat that as zero.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class LineStyleViewModel : ControlStyleViewModel
{
	private const long DefaultColor = 4278190080u;

	private const double OffsetBrokenLineX2 = 30.0;

	private const double OffsetBrokenLineY3 = 30.0;

	private const double OffsetBrokenLineX4 = 30.0;

	public int LineThickness => (int)FindEnumValue("LineThickness", DomainLayer.Enums.LineThickness.Thickness1);

	public Color LineColor => ToColor(FindColorValue("Color", DefaultColor));

	public PointCollection LinePoints
	{
		get
		{
			// Example: with the Broken type and Height 50, BrokenLineOffsetY is (50 - 30) / 2 =
			// 10. That gives the points (0,10), (30,10), (30,40) and (60,40), so the step is
			// centered vertically and spans 60 units whatever the Width.
			if (FindEnumValue("LineType", DomainLayer.Enums.LineType.Straight) == DomainLayer.Enums.LineType.Broken)
			{
				return new PointCollection(new Point[4]
				{
					new Point(0.0, BrokenLineOffsetY),
					new Point(OffsetBrokenLineX2, BrokenLineOffsetY),
					new Point(OffsetBrokenLineX2, BrokenLineOffsetY + OffsetBrokenLineY3),
					new Point(OffsetBrokenLineX2 + OffsetBrokenLineX4, BrokenLineOffsetY + OffsetBrokenLineY3)
				});
			}
			return new PointCollection(new Point[2]
			{
				new Point(0.0, VerticalCenterY),
				new Point(base.Width, VerticalCenterY)
			});
		}
	}

	private double VerticalCenterY
	{
		get
		{
			if (!double.IsNaN(base.Height))
			{
				return base.Height / 2.0;
			}
			return 0.0;
		}
	}

	private double BrokenLineOffsetY
	{
		get
		{
			if (!double.IsNaN(base.Height))
			{
				// At a height of 30 or less the offset is 0, which keeps the step from starting
				// above the top edge.
				if (!(base.Height > OffsetBrokenLineY3))
				{
					return 0.0;
				}
				return (base.Height - OffsetBrokenLineY3) / 2.0;
			}
			return 0.0;
		}
	}

	public Thickness Margin => new Thickness(0.0, 0.5, 0.0, 0.0);

	public LineStyleViewModel(string controlType, string displayName, string description, string imageResourceName, Size? defaultSize, IReadOnlyList<StylePropertyViewModel> properties, bool isApplied)
		: base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
	{
	}
}
