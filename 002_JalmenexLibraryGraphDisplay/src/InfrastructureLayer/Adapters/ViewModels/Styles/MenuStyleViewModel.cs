/*
 * Describes a menu preview that holds one placeholder element from resources. Font size, colors
 * and border are read from the style properties with defaults. MinHeight and Padding are derived
 * from FontSize and BorderThickness, so changing those properties also changes the computed
 * layout.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Fonts;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class MenuStyleViewModel : ControlStyleViewModel
{
	private const long DefaultForegroundColor = 4278190080u;

	private const long DefaultFocusColor = 4290822336u;

	private const long DefaultBackgroundColor = 4294111986u;

	private const long DefaultBorderColor = 4278190080u;

	public ObservableCollection<string> MenuElements { get; } = new ObservableCollection<string>
	{
		Resources.DefaultMenuElementName
	};

	/// <summary>
	/// Starts at 0, which selects the single placeholder element.
	/// </summary>
	public int SelectedIndex { get; set; }

	/// <summary>
	/// Example: font size 16 and border 1 give 16 * 1.125 + 1 + 2 + 4 = 25 units.
	/// </summary>
	public double MinHeight => FontSize * 1.125 + 1.0 + BorderThickness * 2.0 + 4.0;

	public Color ScrollViewerColor => Color.FromRgb(204, 204, 204);

	public Color SelectedItemColor => ToColor(FindColorValue("FocusColor", DefaultFocusColor));

	public int FontSize => (int)FindEnumValue("FontSize", DefaultFontsSizes.Size16);

	public Color ForegroundColor => ToColor(FindColorValue("Foreground", DefaultForegroundColor));

	public Color BackgroundColor => GetBackgroundColor(FindColorValue("BackgroundColor", DefaultBackgroundColor), FindBooleanValue("IsBackgroundVisible"));

	public int BorderThickness => (int)FindEnumValue("BorderThickness", DomainLayer.Enums.BorderThickness.Thickness1);

	public Color BorderColor => ToColor(FindColorValue("BorderColor", DefaultBorderColor));

	/// <summary>
	/// The base helper derives the padding from BorderThickness, so thicker borders move the text
	/// inward.
	/// </summary>
	public Thickness Padding => CalculateTextPadding(BorderThickness);

	public MenuStyleViewModel(string controlType, string displayName, string description, string imageResourceName, Size? defaultSize, IReadOnlyList<StylePropertyViewModel> properties, bool isApplied)
		: base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
	{
	}
}
