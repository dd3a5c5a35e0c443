/*
 * Wraps each ActionType with its user-facing string, so action lists can be shown and picked by
 * name. The constructor is private, so the two static sets below hold the only instances.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;

public class ActionTypeViewModel
{
    private ActionTypeViewModel(ActionType actionType)
    {
        ActionType = actionType;
        Name = actionType.ToUserString();
    }

    public ActionType ActionType { get; }

    public string Name { get; }

    /// <summary>
    /// Returns Name, so list controls that display the object itself show the user string.
    /// </summary>
    public override string ToString() => Name;

    /// <summary>
    /// Built once as a static array, so every consumer shares these same three instances.
    /// </summary>
    public static IEnumerable<ActionTypeViewModel> BooleanClickActions { get; } = new ActionTypeViewModel[]
    {
        new(ActionType.ChangeValue),
        new(ActionType.ToggleValue),
        new(ActionType.ConditionalChange)
    };

    public static IEnumerable<ActionTypeViewModel> BooleanPressActions { get; } = new ActionTypeViewModel[]
    {
        new(ActionType.Pressing)
    };
}
