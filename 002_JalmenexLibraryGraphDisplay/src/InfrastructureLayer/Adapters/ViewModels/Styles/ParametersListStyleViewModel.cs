/*
 * Describes a parameters table preview with one empty placeholder row, selected at construction.
 * Colors and thicknesses are read from the style properties. Paddings, row height and column
 * widths are derived from those values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Fonts;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class ParametersListStyleViewModel : ControlStyleViewModel
{
	/// <summary>
	/// One calculator is shared by all instances, and RowHeight calls it on every read.
	/// </summary>
	private static readonly CalculateHeightForControlWithTextService HeightService = new CalculateHeightForControlWithTextService();

	private const int DefaultFirstColumnWidth = 160;

	private const int DefaultSecondColumnWidth = 160;

	private const int DefaultThirdColumnWidth = 0;

	private const double RowHeightMargin = 4.0;

	private const long DefaultForegroundColor = 4278190080u;

	private const long DefaultBackgroundColor = 4294111986u;

	private const long DefaultBorderColor = 4278190080u;

	private const long DefaultFocusColor = 4294111986u;

	public ObservableCollection<BaseParameterViewModel> Parameters { get; } = new ObservableCollection<BaseParameterViewModel>();

	public BaseParameterViewModel SelectedParameter { get; set; }

	public Color BackgroundColor => GetBackgroundColor(FindColorValue("BackgroundColor", DefaultBackgroundColor), FindBooleanValue("IsBackgroundVisible"));

	public int FontSize => (int)FindEnumValue("FontSize", DefaultFontsSizes.Size16);

	public Color ForegroundColor => ToColor(FindColorValue("Foreground", DefaultForegroundColor));

	public Color FocusColor => ToColor(FindColorValue("FocusColor", DefaultFocusColor));

	public int EditedCellBorderThickness => (int)FindEnumValue("EditedCellBorderThickness", DomainLayer.Enums.BorderThickness.Thickness1);

	public Color EditedCellBorderColor => ToColor(FindColorValue("EditedCellBorderColor", 4278190080u));

	public int BorderThickness => (int)FindEnumValue("BorderThickness", DomainLayer.Enums.BorderThickness.Thickness1);

	public Color BorderColor => ToColor(FindColorValue("BorderColor", DefaultBorderColor));

	public Thickness CentralCellPadding => new Thickness(2.0);

	/// <summary>
	/// Each outer cell adds the border thickness on the side next to the table edge, so its text
	/// clears the border. With a thickness of 1, the left cell gets 3, 2, 2, 2.
	/// </summary>
	public Thickness LeftCellPadding => new Thickness(2 + BorderThickness, 2.0, 2.0, 2.0);

	public Thickness RightCellPadding => new Thickness(2.0, 2.0, 2 + BorderThickness, 2.0);

	/// <summary>
	/// The top and bottom padding equal the border thickness, and the scroll viewer's right margin
	/// does the same on the right side.
	/// </summary>
	public Thickness TablePadding => new Thickness(0.0, BorderThickness, 0.0, BorderThickness);

	public Thickness ScrollViewerMargin => new Thickness(0.0, 0.0, BorderThickness, 0.0);

	public Color ScrollViewerColor => Color.FromRgb(204, 204, 204);

	/// <summary>
	/// The row height is the calculated text height for FontSize, the edited-cell border thickness
	/// and the 2-unit central padding, plus 4 units of margin.
	/// </summary>
	public double RowHeight => HeightService.CalculateHeight(FontSize, EditedCellBorderThickness, CentralCellPadding) + RowHeightMargin;

	public bool IsThirdColumnVisible => FindBooleanValue("Column3Visibility");

	/// <summary>
	/// Column widths come from long properties with defaults of 160, 160 and 0, and are returned as
	/// double.
	/// </summary>
	public double FirstColumnWidth => FindLongValue("Column1Width", DefaultFirstColumnWidth);

	public double SecondColumnWidth => FindLongValue("Column2Width", DefaultSecondColumnWidth);

	public double ThirdColumnWidth => FindLongValue("Column3Width", DefaultThirdColumnWidth);

	public ParametersListStyleViewModel(string controlType, string displayName, string description, string imageResourceName, Size? defaultSize, IReadOnlyList<StylePropertyViewModel> properties, bool isApplied)
		: base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
	{
		// The placeholder row must be added before SelectedParameter reads Parameters[0]. The
		// collection starts empty, so reversing these two lines would throw.
		Parameters.Add(new EmptyParameterViewModel(Resources.Parameter, Resources.MeasuringUnit));
		SelectedParameter = Parameters[0];
	}
}
