/*
 * Describes a real-time graph preview with two axis view models and an initially empty trend
 * collection. Grid, background and border settings are read from the style properties with
 * defaults.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class RealTimeGraphStyleViewModel : ControlStyleViewModel
{
	private static readonly TimeWithUnitConverter TimeConverter = new TimeWithUnitConverter();

	/// <summary>
	/// Both axes receive this same instance in the constructor, so they share it.
	/// </summary>
	private readonly PropertyAxes _axesProperty = new PropertyAxes("Axes", (VariableType)8);

	/// <summary>
	/// This constant is passed to the X axis and also exposed through GraphPadding, which keeps the
	/// axis and the layout consistent.
	/// </summary>
	private const double GraphPaddingValue = 10.0;

	private const int DefaultThemePadding = 5;

	private const long DefaultGridColor = 4290098613u;

	private const long DefaultBackgroundColor = 4294111986u;

	private const long DefaultBorderColor = 4278190080u;

	public AxisViewModel AxisX { get; }

	public AxisViewModel AxisY { get; }

	public double GraphPadding => GraphPaddingValue;

	public ObservableCollection<ChartTrendViewModel> Trends { get; } = new ObservableCollection<ChartTrendViewModel>();

	public Color GridColor => ToColor(FindColorValue("GridColor", DefaultGridColor));

	/// <summary>
	/// Grid visibility passes an explicit default of true, so the grid shows when the property is
	/// missing.
	/// </summary>
	public bool IsGridVisible => FindBooleanValue("GridVisibility", defaultValue: true);

	public Color BackgroundColor => GetBackgroundColor(FindColorValue("BackgroundColor", DefaultBackgroundColor), FindBooleanValue("IsBackgroundVisible"));

	public int BorderThickness => (int)FindEnumValue("BorderThickness", DomainLayer.Enums.BorderThickness.Thickness0);

	public Color BorderColor => ToColor(FindColorValue("BorderColor", DefaultBorderColor));

	public Thickness Padding => new Thickness(DefaultThemePadding);

	public RealTimeGraphStyleViewModel(string controlType, string displayName, string description, string imageResourceName, Size? defaultSize, IReadOnlyList<StylePropertyViewModel> properties, bool isApplied)
		: base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
	{
		// The X axis also receives the shared time converter and the graph padding, while the Y
		// axis gets only the axes property.
		AxisX = new AxisXViewModel(_axesProperty, TimeConverter, GraphPaddingValue);
		AxisY = new AxisYViewModel(_axesProperty);
	}
}
