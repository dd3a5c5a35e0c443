/*
 * Holds a StringGroup as a property edited through ToggleButtonStringGroupEditor and displayed
 * through DynamicStringsConverter. Both constructors start _value as an empty StringGroup, the
 * setter passes every assignment to SetValue without comparing, and StringGroup hands back a new
 * empty group, not stored, when Value holds anything else.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.Models;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
  [Serializable]
  internal sealed class PropertyToggleButtonStringGroup : BasePropertyElement
  {
    public PropertyToggleButtonStringGroup (string name, VariableType typeProperty) : base(name, typeProperty)
    {
      _value = new StringGroup();
    }

    public PropertyToggleButtonStringGroup(BasePropertyElement other) : base(other)
    {
      _value = new StringGroup();
    }

    [TypeConverter(typeof(DynamicStringsConverter))]
    [Editor(typeof(ToggleButtonStringGroupEditor), typeof(UITypeEditor))]
    public override object Value
    {
      get { return this._value; }
      set
      {
        SetValue(value, true, true);
      }
    }

    [Browsable(false)]
    public StringGroup StringGroup
    {
      get
      {
        return Value is StringGroup element
          ? element
          : new StringGroup();
      }
    }
  }
}
