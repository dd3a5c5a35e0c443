/*
 * Wraps another PropertyDescriptor and passes its overridden members straight through, except
 * SetValue. When setting throws and the component implements IDataErrorPublisher, the exception
 * message is published to the component instead of propagating. The name and attributes are copied
 * from the inner descriptor at construction.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Jalmenex.General.Interfaces;

namespace Jalmenex.General {
    public class ExceptionInterceptorPropertyDescriptor: PropertyDescriptor {
        private readonly PropertyDescriptor _innerPropertyDescriptor;

        public ExceptionInterceptorPropertyDescriptor(PropertyDescriptor innerPropertyDescriptor) : 
            base(innerPropertyDescriptor.Name, innerPropertyDescriptor.Attributes.Cast<Attribute>().ToArray()) {
            _innerPropertyDescriptor = innerPropertyDescriptor;
        }

        public override bool CanResetValue(object component) {
            return _innerPropertyDescriptor.CanResetValue(component);
        }

        public override object GetValue(object component) {
            return _innerPropertyDescriptor.GetValue(component);
        }

        public override void ResetValue(object component) {
            _innerPropertyDescriptor.ResetValue(component);
        }

        public override void SetValue(object component, object value) {
            try {
                _innerPropertyDescriptor.SetValue(component, value);
            }
            catch (Exception e) {
                // For any other component, throw; rethrows the original exception with its stack
                // trace.
                if(!(component is IDataErrorPublisher publisher))
                    throw;

                // Only the message is passed on; the exception object itself is dropped.
                publisher.Publish(e.Message);
            }
        }

        public override bool ShouldSerializeValue(object component) {
            return _innerPropertyDescriptor.ShouldSerializeValue(component);
        }

        public override Type ComponentType => _innerPropertyDescriptor.ComponentType;

        public override bool IsReadOnly => _innerPropertyDescriptor.IsReadOnly;

        public override Type PropertyType => _innerPropertyDescriptor.PropertyType;
    }
}
