/*
 * An attribute, repeatable on a property, holds a condition that IsEquals tests against an object
 * by reflection. It walks NameProperty, a dot-separated path of public or non-public instance
 * properties, from the given object and compares the value it reaches with Value, inverting the
 * outcome when IsNegative is set.
 */
using System;
using System.Reflection;

namespace Jalmenex.ExternalInterfaces
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class DependencyPropertyAttribute : Attribute
    {
        private string nameProperty;
        private Object _value;
        private bool isNegative = false;
        private Type[] exclusiveType = Type.EmptyTypes;

        public Type[] ExclusiveType
        {
            get { return exclusiveType; }
            set { exclusiveType = value; }
        }

        public bool IsNegative
        {
            get { return isNegative; }
            set { isNegative = value; }
        }

        public Object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public String NameProperty
        {
            get { return nameProperty; }
            set { nameProperty = value; }
        }

        public Boolean IsEquals(Object parent)
        {
            // NameProperty must be set before IsEquals is called.
            var properties = nameProperty.Split('.');
            object tmp = null;
            foreach (var property in properties)
            {
                var p = parent.GetType().GetProperty(property, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                // A path segment missing on the current object's runtime type returns false,
                // whatever IsNegative says.
                if (p == null)
                {
                    return false;
                }
                tmp = p.GetValue(parent, null);
                if (tmp == null)
                {
                    // A null partway stops the walk, so "A.B" with A null compares null against
                    // Value.
                    break;
                }
                parent = tmp;
            }

            if (_value != null)
            {
                // A null result against a primitive Value returns false even when IsNegative is
                // set.
                if (_value.GetType().IsPrimitive && tmp == null)
                {
                    return false;
                }
            }

            return Object.Equals(tmp, _value) == !isNegative;
        }
    }
}
