/*
 * Shows a time value read-only: the attributes make a property grid display it through
 * TimeToStringConverter and block editing there, while code can still assign Value, which calls
 * SetValue only when the new value differs.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using System;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
  [Serializable]
  internal class PropertyReadOnlyTime : BasePropertyElement
  {
    public PropertyReadOnlyTime (string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyReadOnlyTime(BasePropertyElement other) : base(other)
    {
    }

    [TypeConverter(typeof(TimeToStringConverter))]
    [ReadOnly(true)]
    public override object Value
    {
      get { return this._value; }
      set
      {
        if (Equals(_value, value))
        {
          return;
        }
        SetValue(value, true, true);
      }
    }
  }
}
