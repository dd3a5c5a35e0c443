/*
 * Immutable description of a displayed parameter. It holds the value variable, name, unit,
 * optional character count and decimal places, display format, strings and a visibility variable,
 * and exposes them through IParameter with two adapter properties.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal sealed class Parameter : IParameter
{
    public IVariable Variable { get; }
    public string Name { get; }
    public string MeasuringUnit { get; }
    public int? CharactersCount { get; }
    public int? DecimalPlaces { get; }
    public ParameterDisplayFormat DisplayFormat { get; }
    public StringGroup Strings { get; }
    public IVariable Visibility { get; }
    public bool ShowZero { get; }

    public IStringGroup StringGroup => Strings;
    /// <summary>
    /// Converts the local enum to the interface enum by numeric cast, so the two enums must keep
    /// matching underlying values.
    /// </summary>
    public Jalmenex.GraphicInterfaces.Enums.ParameterDisplayFormat Format => (Jalmenex.GraphicInterfaces.Enums.ParameterDisplayFormat)DisplayFormat;

    public Parameter(string name, string measuringUnit, int? charactersCount, int? decimalPlaces,
        IVariable variable,
        IVariable visibility, ParameterDisplayFormat displayFormat, StringGroup strings)
    {
        Variable = variable;
        Name = name;
        MeasuringUnit = measuringUnit;
        CharactersCount = charactersCount;
        DecimalPlaces = decimalPlaces;
        Visibility = visibility;
        DisplayFormat = displayFormat;
        Strings = strings;
        // ShowZero is not a constructor argument. With no setter, every Parameter starts false and
        // stays false.
        ShowZero = false;
    }
}
