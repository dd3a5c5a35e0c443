/*
 * Immutable record that pairs a float constant with an optional variable; a missing or empty
 * variable counts as empty, and only a non-empty one yields an id.
 */
using Jalmenex.GraphicInterfaces;
using System;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

[Serializable]
public record ConstantOptionalVariableState : IConstantOptionalVariableState
{
    public IVariable? Variable { get; init; }

    public float Constant { get; init; }

    [Browsable(false)]
    public bool VariableIsEmpty => Variable?.IsEmpty ?? true;

    public Guid? GetVariableId()
    {
        return !VariableIsEmpty ? Variable!.Id : null;
    }
}
