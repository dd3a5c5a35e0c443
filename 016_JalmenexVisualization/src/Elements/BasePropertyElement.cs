using System.ComponentModel;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Serialization;

namespace Jalmenex.Visualization;

/// <summary>
/// Property of a control element: a constant value or a bound variable, its description for the
/// property grid, its validator chain and the events of its change and of its variable binding.
/// </summary>
[Serializable]
public abstract class BasePropertyElement : IElementProperty, ICloneable
{
    protected internal object _value;
    private BasePropertyValidator _validator;

    [field: NonSerialized]
    public event EventHandler<PropertyValueEventArgs> ValueChanged;

    [field: NonSerialized]
    public event Action<object, ActionEventArgs<object>> ValueChanging;

    [field: NonSerialized]
    public event Action<object, IVariableDescriptor> VariableReferenceAdded;

    [field: NonSerialized]
    public event Action<object, IVariableDescriptor> VariableReferenceRemoved;

    protected BasePropertyElement(string name, VariableType typeProperty)
    {
        Name = name;
        TypeProperty = typeProperty;
    }

    protected BasePropertyElement(BasePropertyElement other)
    {
        Name = other.Name;
        TypeProperty = other.TypeProperty;
        Category = other.Category;
        Description = other.Description;
        DisplayName = other.DisplayName;
        IsReadOnly = other.IsReadOnly;
        DefaultValue = other.DefaultValue;
        _validator = other._validator;
        _value = other._value;
    }

    [Browsable(false)]
    public string Name { get; }

    [Browsable(false)]
    public VariableType TypeProperty { get; set; }

    /// <summary>
    /// The bound variable's bytes while the screens are simulated.
    /// </summary>
    [Browsable(false)]
    internal byte[] ValueSimulator
    {
        get => _valueSimulator ?? Array.Empty<byte>();
        set => _valueSimulator = value;
    }
    [NonSerialized] private byte[] _valueSimulator;

    [Browsable(false)]
    public string Category { get; set; }

    [Browsable(false)]
    public string Description { get; set; }

    [Browsable(false)]
    public string DisplayName { get; set; }

    [Browsable(false)]
    public bool IsReadOnly { get; set; }

    /// <summary>
    /// Setting the default also sets the current value, as a new property starts at its default.
    /// </summary>
    [Browsable(false)]
    public object DefaultValue
    {
        get => _defaultValue;
        set
        {
            _defaultValue = value;
            _value = value;
        }
    }
    private object _defaultValue;

    [Browsable(false)]
    public BasePropertyValidator PropertyValidator => _validator;

    public abstract object Value { get; set; }

    /// <summary>
    /// Converter of values read from older binary projects; none by default.
    /// </summary>
    protected virtual PropertyDeserializationValueConverter DeserializationConverter => null;

    internal void SetValidator(BasePropertyValidator validator) => _validator = validator;

    protected virtual bool IsValueDefault() => Equals(_value, DefaultValue);

    /// <summary>
    /// Stores the value; a bound variable gets its reference events, and ValueChanged fires when
    /// raiseEvents is set.
    /// </summary>
    internal bool SetValue(object value, bool raiseEvents = true)
    {
        var oldValue = _value;
        if (Equals(oldValue, value)) return false;
        var changing = new ActionEventArgs<object>(value);
        ValueChanging?.Invoke(this, changing);
        if (changing.Canceled) return false;
        _value = value;
        if (oldValue is IVariableDescriptor oldDescriptor)
            VariableReferenceRemoved?.Invoke(this, oldDescriptor);
        if (value is IVariableDescriptor newDescriptor)
            VariableReferenceAdded?.Invoke(this, newDescriptor);
        if (raiseEvents)
            OnValueChanged(new PropertyValueEventArgs(oldValue, value, false));
        return true;
    }

    /// <summary>
    /// Takes a value the element itself computed (its position, a variable's value in simulation)
    /// without the checks of the property grid.
    /// </summary>
    internal void UpdateCurrentValue(object value)
    {
        var oldValue = _value;
        _value = value;
        OnValueChanged(new PropertyValueEventArgs(oldValue, value, true));
    }

    protected void OnValueChanged(PropertyValueEventArgs e) => ValueChanged?.Invoke(this, e);

    /// <summary>
    /// The property grid reads and writes the property's own members (ElementPropertyDescriptor).
    /// </summary>
    internal void OnPropertyGetValue(PropertySpecEventArgs args) => args.Value = args.Property.GetValue(this, null);

    internal void OnPropertySetValue(PropertySpecEventArgs args) => args.Property.SetValue(this, args.Value, null);

    public abstract BaseElementPropertySnapshot CreateSnapshot();

    protected abstract void InitializePropertiesFromSnapshot(BaseElementPropertySnapshot snapshot);

    internal void InitializeFromSnapshot(BaseElementPropertySnapshot snapshot)
    {
        var elementProperty = snapshot.ElementPropertySnapshot;
        Category = elementProperty.Category;
        Description = elementProperty.Description;
        DisplayName = elementProperty.DisplayName;
        IsReadOnly = elementProperty.IsReadOnly;
        _defaultValue = elementProperty.DefaultValue;
        InitializePropertiesFromSnapshot(snapshot);
    }

    protected ElementPropertySnapshot CreatElementPropertySnapshot()
        => new(Name, DisplayName, Description, Category, IsReadOnly, TypeProperty, DefaultValue,
            _validator?.CreateSnapshot());

    /// <summary>
    /// After binary deserialization a bound variable is looked up again in the host by its id.
    /// </summary>
    internal void InitializeAfterDeserialized(IHostContract host)
    {
        if (_value is IVariableDescriptor descriptor)
            _value = host.GetVariableDescriptor(descriptor.UniqueId) ?? DefaultValue;
        else if (DeserializationConverter is { } converter)
            _value = converter.Convert(_value);
    }

    /// <summary>
    /// A pasted element keeps its binding when the variable was pasted with it (the new variable),
    /// or when the host has the same variable; otherwise it falls back to its default.
    /// </summary>
    internal void InitializeAfterPaste(IHostContract host, Dictionary<Guid, IVariableDescriptor> oldVariableToNew)
    {
        if (_value is not IVariableDescriptor descriptor) return;
        _value = oldVariableToNew.TryGetValue(descriptor.UniqueId, out var newDescriptor)
            ? newDescriptor
            : host.GetVariableDescriptor(descriptor.UniqueId) ?? DefaultValue;
    }

    /// <summary>
    /// A bound variable gives a binding to its memory; a constant is written in place.
    /// </summary>
    internal VisualBaseProperty GetBinding(int id, ISeries200BuilderFacade buildingFacade)
        => _value is IVariableDescriptor descriptor
            ? new VariableBinding(id, buildingFacade.GetVariable(descriptor.UniqueId), buildingFacade)
            : new ConstantProperty(id, _value, TypeProperty);

    /// <summary>
    /// Text and lists go to the constants area; the element refers to them there.
    /// </summary>
    internal static VisualBaseProperty GetBinding(int id, object data, VariableType typeProperty, ISeries200BuilderFacade buildingFacade)
        => data is byte[] bytes
            ? new ConstantReferenceProperty(id, bytes, (IConstantManager)buildingFacade)
            : new ConstantProperty(id, data, typeProperty);

    public virtual object Clone() => MemberwiseClone();

    public override string ToString() => Convert.ToString(_value);
}

/// <summary>
/// A property value changed; IsVariableBinding marks a change that came from a bound variable or
/// from the element itself rather than from the user.
/// </summary>
public sealed class PropertyValueEventArgs : EventArgs
{
    public object OldValue { get; }
    public object NewValue { get; }
    public bool IsVariableBinding { get; }

    public PropertyValueEventArgs(object oldValue, object newValue, bool isVariableBinding)
    {
        OldValue = oldValue;
        NewValue = newValue;
        IsVariableBinding = isVariableBinding;
    }
}

/// <summary>
/// Link of a validator chain: Check runs this link's rule and then the next one's.
/// </summary>
[Serializable]
public abstract class BasePropertyValidator : IPropertyValidator
{
    private readonly BasePropertyValidator _next;

    protected BasePropertyValidator(BasePropertyValidator next)
    {
        _next = next;
    }

    protected abstract void CheckValue(ref object newValue, ControlElement parent);

    internal void Check(ref object newValue, ControlElement parent)
    {
        CheckValue(ref newValue, parent);
        _next?.Check(ref newValue, parent);
    }

    public void Validate(ref object value, IControlElement parent) => Check(ref value, (ControlElement)parent);

    internal ValidatorSnapshot CreateSnapshot() => new(GetType().Name, _next?.CreateSnapshot());
}
