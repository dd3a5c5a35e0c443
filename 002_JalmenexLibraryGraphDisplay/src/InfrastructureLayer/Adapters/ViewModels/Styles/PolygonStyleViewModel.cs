/*
 * Describes a polygon preview whose points come from a shared generator. The generator is fed the
 * PolygonType property and the current Width and Height, and the shape rotates about its center.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class PolygonStyleViewModel : ControlStyleViewModel
{
	private static readonly GeneratePolygonFigureService GenerateFigureService = new GeneratePolygonFigureService();

	private const long DefaultLineColor = 4278190080u;

	private const long DefaultColorFalse = 4287137928u;

	public int ShapeThickness => (int)FindEnumValue("ShapeThickness", DomainLayer.Enums.ShapeThickness.Thickness1);

	public Color LineColor => ToColor(FindColorValue("LineColor", DefaultLineColor));

	public bool IsFilled => FindBooleanValue("IsFilled");

	/// <summary>
	/// When IsFilled is false the fill is transparent, so the ColorFalse property matters only for
	/// filled shapes.
	/// </summary>
	public Color Fill
	{
		get
		{
			if (!IsFilled)
			{
				return Colors.Transparent;
			}
			return ToColor(FindColorValue("ColorFalse", DefaultColorFalse));
		}
	}

	public long RotateAngle => FindLongValue("RotateAngle");

	/// <summary>
	/// The rotation center is half of Width and Height. For example, a 100 by 60 shape rotates
	/// about (50, 30).
	/// </summary>
	public double RotateCenterX => base.Width / 2.0;

	public double RotateCenterY => base.Height / 2.0;

	/// <summary>
	/// A new PointCollection is built on each read, so the shape follows changes in size.
	/// </summary>
	public PointCollection Points => new PointCollection(GenerateFigureService.GenerateFigureByPolygonType(FindEnumValue("PolygonType", PolygonType.Rectangle), base.Width, base.Height));

	public PolygonStyleViewModel(string controlType, string displayName, string description, string imageResourceName, Size? defaultSize, IReadOnlyList<StylePropertyViewModel> properties, bool isApplied)
		: base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
	{
	}
}
