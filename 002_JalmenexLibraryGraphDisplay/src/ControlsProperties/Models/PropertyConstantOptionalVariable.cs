/*
 * Property element whose value is a ConstantOptionalVariableState: a constant plus an optional
 * bound variable. The copy constructor and the DefaultValue setter seed that state from a constant
 * when none is stored yet. All writes pass through SetValue, which accepts only state records and
 * lets listeners cancel the change. It skips equal values, stores the new one and raises a domain
 * event, then may raise a change event. UpdateState builds the next record from the current one.
 * The variable members expose at most one variable id.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

[Serializable]
public sealed class PropertyConstantOptionalVariable : BasePropertyElement, IVariableProperty
{
    public PropertyConstantOptionalVariable(string name, VariableType typeProperty)
        : base(name, typeProperty)
    {
    }

    public PropertyConstantOptionalVariable(BasePropertyElement other) : base(other)
    {
        // Seeds the state from the source's default constant only if the base copy left no state
        // in place.
        EnsureValueSet(other.DefaultValue);
    }

    [Editor(typeof(PropertyConstantOptionalVariableEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(PropertyConstantOptionalVariableConverter))]
    public override object? Value 
    { 
        get => _value; 
        set 
        {
            // Records compare by value, so a new record with the same constant and variable counts
            // as no change.
            if (Equals(_value, value))
            {
                return;
            }

            SetValue(value);
        }
    }

    /// <summary>
    /// Значение по умолчанию.
    /// Не отображается в окне свойств. 
    /// Необходим для точного отображения константы в соответствующем поле для контролов.
    /// Нужно передавать именно константу.
    /// </summary>
    [Browsable(false)]
    public override object? DefaultValue
    {
        get => base.DefaultValue;
        set
        {
            // The field is written directly; an existing state keeps its constant, and only a
            // missing state is created from this value.
            _defaultValue = value;
            EnsureValueSet(value);
        }
    }

    [Browsable(false)]
    public ConstantOptionalVariableState State => (ConstantOptionalVariableState)Value;

    internal override bool SetValue(object newValue, bool isRaisingEvents = true, bool affectsHistory = true)
    {
        if (newValue is not ConstantOptionalVariableState)
        {
            // Any other type, null included, is rejected before listeners hear about the change.
            throw new ArgumentException();
        }

        var eventArgs = new ValueChangingEventArgs(newValue);
        // Listeners may cancel the change; the method then returns false and nothing is stored.
        RaiseValueChanging(eventArgs);
        if (eventArgs.Canceled)
        {
            return false;
        }

        object? oldValue = _value;
        // A value equal to the stored record returns false without events.
        if (oldValue is not null && oldValue.Equals(newValue))
        {
            return false;
        }
            
        _value = newValue;

        // The domain event is raised even when isRaisingEvents is false; only the change event
        // depends on that flag.
        DomainEvents.RaiseWithDeferredCreation(() => new ElementPropertyChangedEvent());
            
        if (isRaisingEvents)
        {
            RaiseValueChanged(oldValue, affectsHistory);
        }

        return true;
    }

    private void EnsureValueSet(object? constant)
    {
        if (_value is not ConstantOptionalVariableState)
        {
            // Convert.ToSingle turns null into 0 and throws on values it cannot convert.
            _value = new ConstantOptionalVariableState
            {
                Constant = Convert.ToSingle(constant)
            };
        }
    }

    internal bool UpdateState(float? constant = null, IVariable? variable = null, bool affectsHistory = true)
    {
        // Null arguments keep the current parts, so passing null cannot clear the variable. For
        // example, with {Constant 2, Variable v}, UpdateState(constant: 5) gives {Constant 5,
        // Variable v}.
        return SetValue(new ConstantOptionalVariableState
        {
            Constant = constant ?? State.Constant,
            Variable = variable ?? State.Variable
        }, affectsHistory: affectsHistory);
    }

    [Browsable(false)]
    public IEnumerable<Guid> VariablesIds =>
        !State.VariableIsEmpty
           ? State.Variable.Id.ToEnumerable()
           : Enumerable.Empty<Guid>();

    public IEnumerable<IVariable> SelectNotEmptyVariables()
    {
        return !State.VariableIsEmpty
            ? State.Variable.ToEnumerable()
            : Enumerable.Empty<IVariable>();
    }

    public void RemoveVariableById(Guid variableId)
    {
        // The state holds at most one variable, so it becomes the empty variable while the
        // constant stays. The change makes no history entry.
        UpdateState(
            State.Constant, 
            EmptyVariable.Instance,
            affectsHistory: false);
    }

    public IEnumerable<Guid> GetVariableIdsFromOldValue(object? oldValue)
    {
        // Lazily yields nothing when the old value is not a state or its variable is empty;
        // otherwise it yields the single id.
        if (oldValue is not ConstantOptionalVariableState state || state.VariableIsEmpty)
        {
            yield break;
        }
        yield return state.GetVariableId()!.Value;
    }

    /// <summary>
    /// The binding is read-only when the property is not read-write or the control forces variable
    /// bindings to read-only.
    /// </summary>
    public bool IsVariableReadOnly(IControl control) => !IsReadWriteBinding || control.IsSetsVariableBindingToReadonly;
}
