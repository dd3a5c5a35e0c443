/*
 * Holds a menu entry's text, its bound variable, and an optional screen transition that is wrapped
 * as the entry's only action.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal sealed class MenuControlElement : IMenuElement
{
    public MenuControlElement(string text,
        DeviceActionWithScreenTransition? transition,
        IVariable variable)
    {
        Text = text;
        Transition = transition;
        Variable = variable;
        // A null transition gives an empty action group. Otherwise the group holds exactly that
        // one transition, so consumers can always iterate actions without a null check.
        ActionGroup = new ActionGroup(transition switch
        {
            null => Enumerable.Empty<IAction>(),
            { } => new IAction[] { transition }
        });
    }

    public string Text { get; }
    public DeviceActionWithScreenTransition? Transition { get; }
    public IActionGroup ActionGroup { get; }
    public IVariable Variable { get; }
}
