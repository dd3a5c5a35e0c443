/*
 * Describes a displayed parameter: its variable, name, unit, width, decimals, optional visibility
 * variable, display format and optional strings. It also maps the local format and strings to the
 * graphic interfaces types.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal sealed class Parameter : IParameter
{
    public Parameter(string name,
        string? measuringUnit,
        int? charactersCount,
        int? decimalPlaces,
        IVariable variable,
        IVariable? visibility,
        ParameterDisplayFormat displayFormat,
        StringGroup? strings)
    {
        Variable = variable;
        Name = name;
        MeasuringUnit = measuringUnit;
        CharactersCount = charactersCount;
        DecimalPlaces = decimalPlaces;
        Visibility = visibility;
        DisplayFormat = displayFormat;
        Strings = strings;
        // No constructor argument sets this, so every Parameter has ShowZero false.
        ShowZero = false;
    }

    public IVariable Variable { get; }
    public string Name { get; }
    public string? MeasuringUnit { get; }
    public int? CharactersCount { get; }
    public int? DecimalPlaces { get; }
    public ParameterDisplayFormat DisplayFormat { get; }
    public StringGroup? Strings { get; }
    public IVariable? Visibility { get; }
    public bool ShowZero { get; }

    /// <summary>
    /// Exposes the same StringGroup instance through its interface type. It is null when no strings
    /// were given.
    /// </summary>
    public IStringGroup? StringGroup => Strings;
    /// <summary>
    /// The cast converts by underlying numeric value. The two ParameterDisplayFormat enums must
    /// therefore keep matching numbers for each member, or the interface will report a different
    /// format.
    /// </summary>
    public Jalmenex.GraphicInterfaces.Enums.ParameterDisplayFormat Format => (Jalmenex.GraphicInterfaces.Enums.ParameterDisplayFormat)DisplayFormat;
}
