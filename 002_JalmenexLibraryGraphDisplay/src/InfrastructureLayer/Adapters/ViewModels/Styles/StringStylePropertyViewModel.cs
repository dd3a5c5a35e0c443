/*
 * Holds a text-valued style property whose value is never null, because null input to the
 * constructor or the setter becomes the empty string.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal class StringStylePropertyViewModel : StylePropertyViewModel
{
    private string _value;

    public StringStylePropertyViewModel(
        string name,
        string displayName,
        string value,
        bool isApplied)
        : base(name, displayName, isApplied)
    {
        _value = value ?? string.Empty;
    }

    public string Value
    {
        get => _value;
        // Value and DisplayValue notifications are raised on every assignment, even an unchanged
        // one. The modified flag is set only when the normalised text differs, and setting the old
        // text back does not clear it.
        set
        {
            var normalized = value ?? string.Empty;
            var isModified = _value != normalized;

            _value = normalized;
            OnPropertyChanged(nameof(Value));
            OnPropertyChanged(nameof(DisplayValue));

            if (isModified)
            {
                MarkAsModified();
            }
        }
    }

    public override string DisplayValue => Value;
}
