/*
 * Exposes how a label preview looks by reading style properties through the base class lookups,
 * each with a fallback when the property is absent. Every getter recomputes on each read, so the
 * values follow the current property list.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class LabelStyleViewModel : FontSizeControlStyleViewModel
{
	private const long DefaultForegroundColor = 4278190080u;

	private const long DefaultBackgroundColor = 4294111986u;

	private const long DefaultBorderColor = 4278190080u;

	public string Text
	{
		get
		{
			return Resources.Text;
		}
		set
		{
		}
	}

	/// <summary>
	/// The stored enum value is mapped to the WPF alignment type, and the label is centered when no
	/// HorizontalAlignment property exists.
	/// </summary>
	public System.Windows.HorizontalAlignment HorizontalAlignment => AlignmentConverter.ToHorizontalAlignment(FindEnumValue("HorizontalAlignment", Enums.HorizontalAlignment.Center));

	public Color ForegroundColor => ToColor(FindColorValue("Foreground", DefaultForegroundColor));

	/// <summary>
	/// The color and the IsBackgroundVisible flag are both passed to GetBackgroundColor, which
	/// settles the final background from the two.
	/// </summary>
	public Color BackgroundColor => GetBackgroundColor(FindColorValue("BackgroundColor", DefaultBackgroundColor), FindBooleanValue("IsBackgroundVisible"));

	public override int BorderThickness => (int)FindEnumValue("BorderThickness", DomainLayer.Enums.BorderThickness.Thickness0);

	public Color BorderColor => ToColor(FindColorValue("BorderColor", DefaultBorderColor));

	public override Thickness Padding => new Thickness(2.0);

	public LabelStyleViewModel(string controlType, string displayName, string description, string imageResourceName, Size? defaultSize, IReadOnlyList<StylePropertyViewModel> properties, bool isApplied)
		: base(controlType, displayName, description, imageResourceName, defaultSize, properties, isApplied)
	{
	}
}
