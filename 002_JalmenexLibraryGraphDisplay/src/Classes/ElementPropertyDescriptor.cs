/*
 * Exposes a single property of a BasePropertyElement to designer-style tooling without touching
 * the component. Each get or set wraps the reflected PropertyInfo in a PropertySpecEventArgs and
 * hands it to the element. On a get, the element fills in Value, and that value is returned. On a
 * set, the element reads Value. Reset writes back the default given at construction, and the
 * element alone decides whether to serialize.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal class ElementPropertyDescriptor : PropertyDescriptor
    {
        public BasePropertyElement PropertyElement { get; }

        private readonly PropertyInfo _innerValueInfo;
        private readonly object _defaultValue;

        public ElementPropertyDescriptor(BasePropertyElement propertyElement, PropertyInfo innerValueInfo, object innerDefaultValue, Attribute[] attrs) 
            : base(innerValueInfo.Name, attrs)
        {
            PropertyElement = propertyElement;
            _innerValueInfo = innerValueInfo;
            _defaultValue = innerDefaultValue;
        }

        public override bool CanResetValue(object component)
        {
            // Without a stored default there is nothing to reset to.
            if (_defaultValue == null)
            {
                return false;
            }

            // GetValue ignores its argument, so passing the PropertyInfo reads the same value the
            // element would report for any component.
            return !Equals(GetValue(_innerValueInfo), _defaultValue);
        }

        public override object GetValue(object component)
        {
            var args = new PropertySpecEventArgs(_innerValueInfo, null);
            PropertyElement.OnPropertyGetValue(args);
            return args.Value;
        }

        public override void SetValue(object component, object value)
        {
            var args = new PropertySpecEventArgs(_innerValueInfo, value);
            PropertyElement.OnPropertySetValue(args);
        }

        public override void ResetValue(object component)
        {
            // Goes through SetValue, so subclasses that extend SetValue also run on reset.
            SetValue(_innerValueInfo, _defaultValue);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return PropertyElement.ShouldSerializeValue();
        }

        public override Type ComponentType => PropertyElement.GetType();

        /// <summary>
        /// Read-only state comes only from the attributes passed to the constructor.
        /// </summary>
        public override bool IsReadOnly => Attributes.Matches(ReadOnlyAttribute.Yes);

        public override Type PropertyType => _innerValueInfo.PropertyType;
    }
}
