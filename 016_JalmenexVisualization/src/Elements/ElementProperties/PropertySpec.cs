using System;
using System.ComponentModel;
using System.Reflection;
using Jalmenex.Visualization.Infrastructure;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    /// <summary>
    /// Carries a property and its value between the descriptor and the element; handlers can
    /// replace Value or set Canceled.
    /// </summary>
    public sealed class PropertySpecEventArgs : EventArgs
    {
        readonly PropertyInfo property;
        object val;

        internal bool Canceled { get; set; }

        public PropertySpecEventArgs(PropertyInfo property, object val)
        {
            this.property = property;
            this.val = val;
        }

        public PropertyInfo Property => property;

        public object Value
        {
            get { return val; }
            set { val = value; }
        }
    }

    /// <summary>
    /// Grid descriptor that routes get, set and reset to a BasePropertyElement and records changes
    /// in the diagram history.
    /// </summary>
    sealed class ElementPropertyDescriptor : PropertyDescriptor
    {
        readonly ControlElement _control;
        readonly BasePropertyElement _propertyElement;
        readonly PropertyInfo _innerValueInfo;
        readonly object _defaultValue;

        public BasePropertyElement PropertyElement => _propertyElement;

        public override Type ComponentType => _propertyElement.GetType();

        public override bool IsReadOnly => Attributes.Matches(ReadOnlyAttribute.Yes);

        public override Type PropertyType => _innerValueInfo.PropertyType;

        public ElementPropertyDescriptor(
           ControlElement control,
           BasePropertyElement propertyElement,
           PropertyInfo innerValueInfo,
           object innerDefaultValue,
           Attribute[] attrs)
            // A Value row is named after its element property (Mono's grid finds a row's descriptor by name), another
            // member's row (a list's StringList) after the member, so that the two rows of a list stay apart.
            : base(innerValueInfo.Name == nameof(BasePropertyElement.Value) ? propertyElement.Name : innerValueInfo.Name, attrs)
        {
            _control = control;
            _propertyElement = propertyElement;
            _innerValueInfo = innerValueInfo;
            _defaultValue = innerDefaultValue;
        }

        public override bool CanResetValue(object component)
        {
            if (_defaultValue == null) { return false; }
            // Reset is offered only when a default exists and the current value differs from it.
            return !Equals(GetValue(_innerValueInfo), _defaultValue);
        }

        public override object GetValue(object component)
        {
            // The value starts as null and is filled by the element's handler; without a handler
            // the grid shows null.
            var args = new PropertySpecEventArgs(_innerValueInfo, null);
            _propertyElement.OnPropertyGetValue(args);
            return args.Value;
        }

        public override void ResetValue(object component)
        {
            SetValue(_innerValueInfo, _defaultValue);
        }

        public override void SetValue(object component, object value)
        {
            var args = new PropertySpecEventArgs(_innerValueInfo, value);
            // Read before the change, so history stores the old value for undo.
            var currentValue = GetValue(component);

            _propertyElement.OnPropertySetValue(args);

            if (args.Canceled)
            {
                // Operation cancelled; do nothing
                return;
            }

            // Retrieve the diagram that owns the object that this property belongs to
            var diagram = _control.Drawing;

            if (diagram == null) return;

            // Get the history manager if any is registered with the diagram
            var historyManager = (ExternalInterfaces.HistoryManager)diagram.GetServiceOfType(typeof(ExternalInterfaces.HistoryManager));

            // Nothing is recorded when there is no history manager or it is not recording; the
            // value has still changed.
            if (historyManager == null || !historyManager.Recorded) return;

            // Add property changed action to history buffer
            // Start group transaction, unless history manager has already started one
            var startsGroup = !historyManager.StartedGroup;
            if (startsGroup)
            {
                // Opens a group only when none is open, so a change inside an existing group joins
                // it; a group opened here is ended with this change.
                historyManager.StartTransaction(new ExternalInterfaces.History.GroupAction("Value changing", diagram));
            }

            historyManager.Record(new ExternalInterfaces.History.PropertyChangedAction(_propertyElement, new ExternalInterfaces.History.StateProperty("Value", currentValue)));
            if (startsGroup) historyManager.Commit();
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Looks only for non-public instance methods, so a public ShouldSerializeX is not
            // found and gives false.
            var methodInfo = ComponentType.GetMethod("ShouldSerialize" + _innerValueInfo.Name, BindingFlags.Instance |
                                                                           BindingFlags.NonPublic);
            if (methodInfo == null) return false;
            try
            {
                return (bool)methodInfo.Invoke(_propertyElement, null);
            }
            catch (TargetInvocationException)
            {
                // An exception thrown inside the method counts as "do not serialize".
                return false;
            }
        }
    }
}
