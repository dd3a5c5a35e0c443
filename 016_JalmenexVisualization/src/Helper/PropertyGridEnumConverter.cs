/*
 * Lets a property grid show enum values by their Description attribute text and turn that text
 * back into the enum value. ConvertTo turns the value into a member name and reads the attribute
 * on that field, falling back to ToString. ConvertFrom scans the fields for a matching description
 * and otherwise parses the text as a member name. String is the only source and target type
 * offered.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Jalmenex.Visualization.Helper
{
    internal class PropertyGridEnumConverter : EnumConverter
    {
        readonly Type _enumType;

        public PropertyGridEnumConverter(Type type) : base(type)
        {
            _enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext? context, Type? destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object? ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type destinationType)
        {
            var enumIndex = Convert.ToInt32(value);
            var info = _enumType.GetField(Enum.GetName(_enumType, enumIndex)!)!;

            // For a member Fast marked [Description("High speed")] the grid shows "High speed"; a
            // member without the attribute shows its own name.
            var attr = (DescriptionAttribute?)Attribute.GetCustomAttribute(info!, typeof(DescriptionAttribute));

            return attr == null ? value!.ToString() : attr.Description;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
        {
            var fields = _enumType.GetFields();

            foreach (FieldInfo info in fields)
            {
                var attr = (DescriptionAttribute?)Attribute.GetCustomAttribute(info, typeof(DescriptionAttribute));

                // The match is exact and case-sensitive; text that matches no description falls
                // through to Enum.Parse, which throws for an unknown name.
                if (attr != null && (string)value == attr.Description)
                {
                    return Enum.Parse(_enumType, info.Name);
                }
            }

            return Enum.Parse(_enumType, (string)value);
        }
    }
}
