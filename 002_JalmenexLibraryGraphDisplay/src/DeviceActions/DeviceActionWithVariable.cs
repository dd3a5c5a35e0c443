/*
 * A device action tied to a variable. The base action is built from the variable's Id and the
 * action type, and TargetName reports the variable's Name.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.DeviceActions;

#nullable disable

class DeviceActionWithVariable : DeviceAction, IActionWithVariable
{
    public DeviceActionWithVariable(ActionType type, IVariable variable)
        : base(variable.Id, type)
    {
        Variable = variable ?? throw new ArgumentNullException(nameof(variable));
    }

    public IVariable Variable { get; }

    internal override string TargetName => Variable.Name;
}
