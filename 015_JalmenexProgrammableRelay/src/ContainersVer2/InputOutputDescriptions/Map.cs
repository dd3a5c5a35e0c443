/*
 * Serializable map with an id and a list of modes, each pairing a mode value with a VariableType,
 * and lookups in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

[Serializable]
public sealed class Map
{
    private int _id;

    private List<Mode> _modes;

    public int Id
    {
        get => _id;
        set => _id = value;
    }

    public List<Mode> Modes
    {
        get => _modes;
        set => _modes = value;
    }

    /// <summary>
    /// First throws when no mode has the type. GetTypeByModeValue instead returns null on no match,
    /// comparing mode values ordinally.
    /// </summary>
    public string GetFirstValueByType(VariableType type) =>
        _modes.First(item => item.DataType.Equals(type)).ModeValue;

    public VariableType? GetTypeByModeValue(string modeValue) =>
        _modes.FirstOrDefault(item => string.Equals(item.ModeValue, modeValue))?.DataType;
}
