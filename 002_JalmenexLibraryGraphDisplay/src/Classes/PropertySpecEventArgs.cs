/*
 * Carries a reflected property and a value between a descriptor and its element; handlers write
 * Value on gets and read it on sets.
 */
using System;
using System.Reflection;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    public sealed class PropertySpecEventArgs : EventArgs
    {
        internal bool Canceled { get; set; }

        public PropertyInfo Property { get; }

        public object Value { get; set; }

        public PropertySpecEventArgs(PropertyInfo property, object val)
        {
            Property = property;
            Value = val;
        }
    }
}
