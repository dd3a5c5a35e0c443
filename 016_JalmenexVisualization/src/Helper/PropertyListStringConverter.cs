/*
 * Shows a control element's Variable string list in a property grid as an expandable row. The
 * collapsed row always reads resource String64, whatever the value or destination type. Expanding
 * it lists one read-only child per dictionary entry, named by the entry's numeric key and showing
 * its string. Release hands out and clears a stored exception as part of the exception-interceptor
 * contract.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Helper
{
    internal sealed class PropertyListStringConverter : TypeConverter, IExceptionInterceptor
    {
        private Exception? _exception;

        /// <summary>
        /// Returning true makes the grid call GetProperties to build the child rows.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext? context, object? value, Attribute[]? attributes)
        {
            var controlElement = (ControlElement)context!.Instance!;
            // The instance must be a ControlElement whose Variable property is a
            // PropertyListString, and the dictionary keys are read as ushort values.
            var propVariable = ((PropertyListString)controlElement.GetProperty("Variable")).StringList;
            var collection = new List<PropertyDescriptor>();
            var readOnlyAttributes = new Attribute[] { new ReadOnlyAttribute(true) };

            foreach (ushort reg in propVariable.Keys)
            {
                // Key 5 becomes a child named "5", formatted with the invariant culture so the
                // name does not change with the locale.
                collection.Add(new DictElementPropertyDescriptor(reg.ToString(CultureInfo.InvariantCulture), propVariable[reg], readOnlyAttributes));
            }

            return new PropertyDescriptorCollection(collection.ToArray(), true);
        }

        public override object ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            return Resources.String64;
        }

        public Exception? Release()
        {
            return Interlocked.Exchange(ref _exception, null);
        }

        private class DictElementPropertyDescriptor : SimplePropertyDescriptor
        {
            private readonly string _value;

            public DictElementPropertyDescriptor(string name, string value, Attribute[] attributes) : base(typeof(string), name, typeof(string), attributes)
            {
                _value = value;
            }

            public override object GetValue(object component)
            {
                return _value;
            }

            /// <summary>
            /// Edits are discarded; the entries are also marked read-only.
            /// </summary>
            public override void SetValue(object component, object? value)
            {
            }
        }
    }
}
