/*
 * A descriptor variant whose sets also mark the host project as modified; a null host is allowed,
 * and then only the value is written.
 */
using System;
using System.Reflection;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal class ElementPropertyDescriptorWithProjectNotify : ElementPropertyDescriptor
    {
        private readonly IVisualizationEditorHost _host;

        public ElementPropertyDescriptorWithProjectNotify(BasePropertyElement propertyElement, PropertyInfo innerValueInfo, object innerDefaultValue, Attribute[] attrs, IVisualizationEditorHost host)
            : base(propertyElement, innerValueInfo, innerDefaultValue, attrs)
        {
            _host = host;
        }

        public override void SetValue(object component, object value)
        {
            base.SetValue(component, value);
            // Runs after the base set, so if the element's set throws, the project is not flagged.
            _host?.SetModifiedProject();
        }
    }
}
