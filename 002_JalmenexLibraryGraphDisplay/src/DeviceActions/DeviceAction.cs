using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.DeviceActions;

/// <summary>
/// An action of a button or a menu element: its kind and the id of its target, a screen or a
/// variable.
/// </summary>
abstract class DeviceAction : IAction
{
    protected DeviceAction(Guid targetId, ActionType type)
    {
        TargetId = targetId;
        Type = type;
    }

    public Guid TargetId { get; }

    public ActionType Type { get; }

    internal abstract string TargetName { get; }

    /// <summary>
    /// The target and the localized name of the action (the enum name where no text exists).
    /// </summary>
    public override string ToString() =>
        TargetName + " " + (Resources.ResourceManager.GetString(Type.ToString()) ?? Type.ToString());
}
