/*
 * Serializable pair of a mode value string and its VariableType, stored as one entry of Map.Modes.
 */
using System;

namespace Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

[Serializable]
public sealed class Mode
{
    private string _modeValue;

    private VariableType _dataType;

    public string ModeValue
    {
        get => _modeValue;
        set => _modeValue = value;
    }

    public VariableType DataType
    {
        get => _dataType;
        set => _dataType = value;
    }
}
