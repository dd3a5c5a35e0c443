/*
 * Property element for combined button settings, edited through the button-actions editor. Value
 * is an auto-property, so assigning it does not go through SetValue and leaves the base _value
 * field untouched.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

internal sealed class PropertyButtonsCombindedProperty : BasePropertyElement
{
    public PropertyButtonsCombindedProperty(string name, GraphicInterfaces.VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyButtonsCombindedProperty(BasePropertyElement other) : base(other)
    {
    }

    [Browsable(true)]
    [Editor(typeof(ButtonActionsEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(ButtonActionsConverter))]
    public override object Value { get; set; }

}
