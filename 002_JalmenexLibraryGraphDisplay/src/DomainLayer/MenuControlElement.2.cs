/*
 * A menu entry holding text, an optional screen-transition action and a variable.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;

// ReSharper disable HollowTypeName

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
internal sealed class MenuControlElement : IMenuElement
{
    public string Text { get; }
    public DeviceActionWithScreenTransition Transition { get; }
    public IActionGroup ActionGroup { get; }
    public IVariable Variable { get; }
    
    public MenuControlElement(string text, DeviceActionWithScreenTransition transition, IVariable variable)
    {
        Text = text;
        Transition = transition;
        Variable = variable;

        // ActionGroup is built once here. It is empty when transition is null and otherwise holds
        // only that transition.
        ActionGroup = new ActionGroup(transition == null ? Enumerable.Empty<IAction>() : new IAction[] {transition});
    }
}
