/*
 * Property element whose value is an action group, edited through a dialog and shown through the
 * actions converter. Once SubscribeOnActionGroupChanges has run on an assigned group, edits inside
 * that group are re-raised as changes of this property. Callers must unsubscribe a group
 * explicitly, passing it in, before it is replaced. The variable members collect variables from
 * the group's actions. RemoveTransitionByScreenId drops screen transitions that start or end on a
 * given screen.
 */
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ActionsSelection;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

[Serializable]
internal sealed class PropertyActionGroup :
    BasePropertyElement,
    IVariableProperty,
    IActionGroupProperty,
    IScreenTransitionProperty
{
    public PropertyActionGroup(string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyActionGroup(BasePropertyElement other) : base(other)
    {
    }

    [Browsable(true)]
    [TypeConverter(typeof(ActionsConverter))]
    public override object Value
    {
        get => _value;
        set => SetValue(value);
    }

    private void OnActionGroupValueChanged(object sender, EventArgs e)
    {
        // An inner edit has no replaced value to report, so the old value is null and the change
        // makes no history entry of its own.
        RaiseValueChanged(null, false);
    }

    public override bool IsValueDefault()
    {
        // The property counts as default both when no group is set and when the group has no
        // actions.
        return ActionGroup == null || !ActionGroup.Actions.Any();
    }

    internal IActionGroup? ActionGroup
    {
        // A value of any other type reads as null here, so the members below treat it as "no
        // group".
        get => Value as IActionGroup;
        set => Value = value;
    }

    public void SubscribeOnActionGroupChanges()
    {
        // Nothing is subscribed when no group is set; calling this twice adds the handler twice,
        // because C# events keep duplicate handlers.
        if (ActionGroup is not null)
        {
            ActionGroup.ValueChanged += OnActionGroupValueChanged;
        }
    }

    public void UnsubscribeFromActionGroupChanges(IActionGroup actionGroup)
    {
        actionGroup.ValueChanged -= OnActionGroupValueChanged;
    }

    [Browsable(false)]
    public IEnumerable<Guid> VariablesIds =>
        ActionGroup?.Actions
        .Where(a => a.Type != ActionType.Screen)
        .Select(va => va.TargetId) ?? Enumerable.Empty<Guid>();

    public IEnumerable<IVariable> SelectNotEmptyVariables()
    {
        // Only actions that carry a variable are considered, and null or empty variables are
        // filtered out.
        return ActionGroup?
            .Actions
            .OfType<IActionWithVariable>()
            .Select(item => item.Variable)
            .Where(item => item is not null && !item.IsEmpty) ?? Enumerable.Empty<IVariable>();
    }

    public void RemoveVariableById(Guid variableId)
    {
        // A value that is not a variable container is left untouched.
        if (Value is IVariableContainer container)
        {
            container.RemoveVariables(variableId.ToEnumerable());
        }
    }

    public IEnumerable<Guid> GetVariableIdsFromOldValue(object? oldValue)
    {
        // Only a concrete ActionGroup old value yields ids, taken from its non-empty variables;
        // anything else, null included, yields none.
        if (oldValue is ActionGroup group)
        {
            return group.Variables
                .Where(item => !item.IsEmpty)
                .Select(item => item.Id);
        }
        return Enumerable.Empty<Guid>();
    }

    [Browsable(false)]
    public override bool IsReadWriteBinding => true;

    public bool IsVariableReadOnly(IControl control) => false;

    public void RemoveTransitionByScreenId(Guid screenId)
    {
        if (Value is not ActionGroup group)
        {
            return;
        }

        // Matches transitions whose source or target screen has the given id, in either direction.
        var actionGroup = group
            .Actions
            .OfType<ITransition>()
            .Where(item => item.Source.Id == screenId || item.Target.Id == screenId);

        // ToList builds the list before any removal, so the lazy query is not enumerated while the
        // group's actions are being changed.
        foreach (var action in actionGroup.OfType<DeviceActionWithScreenTransition>().ToList())
        {
            group?.RemoveAction(action);
        }
    }
}
