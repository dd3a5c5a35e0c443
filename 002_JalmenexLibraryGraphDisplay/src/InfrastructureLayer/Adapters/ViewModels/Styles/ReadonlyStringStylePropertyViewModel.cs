/*
 * Holds a read-only string property whose value is fixed at construction. Null is stored as empty
 * text and shown unchanged as the display value.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class ReadonlyStringStylePropertyViewModel : StylePropertyViewModel
{
	public string Value { get; }

	public override string DisplayValue => Value;

	public ReadonlyStringStylePropertyViewModel(string name, string displayName, string value, bool isApplied)
		: base(name, displayName, isApplied)
	{
		Value = value ?? string.Empty;
	}
}
