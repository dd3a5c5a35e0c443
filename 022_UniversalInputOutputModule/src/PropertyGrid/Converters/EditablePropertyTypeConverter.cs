/*
 * Makes the property grid show one fixed resource text in place of a value whenever a string is
 * requested; every other target type goes to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Resources = UniversalInputOutputModule.Properties.Resources;

namespace UniversalInputOutputModule.PropertyGrid.Converters
{
  internal sealed class EditablePropertyTypeConverter : TypeConverter
  {
    public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
    {
      return destinationType == typeof(string)
        || base.CanConvertTo(context, destinationType);
    }

    public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType)
    {
      if (destinationType == typeof(string))
      {
        // The value is ignored, so every property using this converter shows the same prompt
        // whatever its content.
        return Resources.EditValue;
      }
      else
      {
        return base.ConvertTo(context, culture, value, destinationType);
      }
    }
  }
}
