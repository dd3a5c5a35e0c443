/*
 * Property element for button action settings, edited through the button-actions editor and shown
 * through the editable type converter. Reads return the stored field, and every write goes to the
 * base SetValue with no equality check of its own.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters;
using System;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
    [Serializable]
    public sealed class PropertyActionsSettings : BasePropertyElement
    {
        public PropertyActionsSettings(string name, GraphicInterfaces.VariableType typeProperty)
            : base(name, typeProperty)
        {
        }

        public PropertyActionsSettings(BasePropertyElement other)
            : base(other)
        {
        }

        [TypeConverter(typeof(EditablePropertyTypeConverter))]
        [Editor(typeof(ButtonActionsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public override object Value
        {
            get => _value;
            set => SetValue(value);
        }
    }
}
