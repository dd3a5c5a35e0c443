/*
 * Property element holding a group of dynamic strings, edited through a dialog. Both constructors
 * start from an empty group, replacing any value the base set.
 */
using System;
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

[Serializable]
internal sealed class PropertyDynamicStringGroup : BasePropertyElement
{
    public PropertyDynamicStringGroup(string name, VariableType typeProperty)
        : base(name, typeProperty)
    {
        _value = new StringGroup();
    }

    public PropertyDynamicStringGroup(BasePropertyElement other)
        : base(other)
    {
        _value = new StringGroup();
    }

    [Editor(typeof(DynamicStringGroupEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(DynamicStringsConverter))]
    public override object Value
    {
        get => _value;
        set => SetValue(value);
    }

    [Browsable(false)]
    public StringGroup StringGroup => Value as StringGroup ?? new StringGroup();
}
