/*
 * Holds one row of a color group: a color shown as a brush and an RGB code, plus the text of the
 * uint value bound to it. Validation runs when the text is set or when Revalidate is called, and
 * it updates Error and HasError, and also LastValidValue when it succeeds.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class DynamicColorViewModel : ObservableObject
{
    private readonly UniqueUintVariableValueValidator _validator;
    private long _color;
    private string _boundVariableValue;

    public string Error { get; private set; } = string.Empty;

    public DynamicColorViewModel(
        UniqueUintVariableValueValidator validator,
        long color,
        string boundVariableValue)
    {
        _color = color;
        _boundVariableValue = boundVariableValue;
        _validator = validator;

        // The initial text must parse as a uint, or construction throws.
        LastValidValue = uint.Parse(boundVariableValue);
    }

    public long Color
    {
        get => _color;
        set
        {
            _color = value;
            OnPropertyChanged(nameof(Color));
            // ColorBrush and ColorCode are derived from the color, so they are announced as well.
            OnPropertyChanged(nameof(ColorBrush));
            OnPropertyChanged(nameof(ColorCode));
        }
    }

    public string ColorCode
    {
        get
        {
            var c = ColorsConverter.ToDrawingColor(_color);
            return $"[R={c.R}, G={c.G}, B={c.B}]";
        }
    }

    /// <summary>
    /// A new brush is built on each read.
    /// </summary>
    public Brush ColorBrush => new SolidColorBrush(ColorsConverter.ToMediaColor(_color));

    public string BoundVariableValue
    {
        get => _boundVariableValue;
        set
        {
            _boundVariableValue = value;
            OnPropertyChanged(nameof(BoundVariableValue));
            ValidateValue(value);
        }
    }

    public bool HasError => Error.Length > 0;

    internal uint LastValidValue { get; private set; }

    internal void Revalidate()
    {
        ValidateValue(_boundVariableValue);
    }

    private void ValidateValue(string value)
    {
        // The last valid value is passed so the validator can tell the row's own value apart from
        // a value held by another row.
        var result = _validator.Validate(value, LastValidValue);

        if (result.IsSuccessful)
        {
            LastValidValue = uint.Parse(value);
        }

        // On failure LastValidValue keeps its earlier value, which the group may still count as
        // held by this row.
        Error = result.IsSuccessful ? string.Empty : result.Message;

        OnPropertyChanged(nameof(Error));
        OnPropertyChanged(nameof(HasError));
    }
}
