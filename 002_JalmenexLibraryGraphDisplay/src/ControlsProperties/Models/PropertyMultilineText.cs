/*
 * Wraps a constant value edited as multiline text; the attributes make a property grid show it
 * through MultilineTextConverter and edit it with MultilineTextEditor.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.InputOutputModule.ElementProperties.Editors;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
  [Serializable]
  internal class PropertyMultilineText : PropertyConstantValue
  {
    public PropertyMultilineText (string name, VariableType typeProperty) : base(name, typeProperty)
    {
    }

    public PropertyMultilineText (BasePropertyElement other) : base(other)
    {
    }

    [TypeConverter(typeof(MultilineTextConverter))]
    [Editor(typeof(MultilineTextEditor), typeof(UITypeEditor))]
    public override object Value
    {
      get { return this._value; }
      set
      {
        // Assigning a value equal to the current one returns early, so SetValue runs only on a
        // real change.
        if (Equals(_value, value))
        {
          return;
        }
        SetValue(value, true, true);
      }
    }
  }
}
