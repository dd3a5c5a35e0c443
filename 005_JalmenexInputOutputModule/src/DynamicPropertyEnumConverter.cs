/*
 * Enum converter for property-grid drop-downs. It shows each enum value by its
 * DescriptionAttribute text, reads that text back into the value, and hides values the device
 * description does not allow. ConvertTo and ConvertFrom are inverses through the description text,
 * and fall back to the member name when a field has no description. Filtering applies only when
 * the edited object is an IDeviceDescriptor.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay.Attributes;
using System.Collections;

namespace Jalmenex.InputOutputModule
{
    internal sealed class DynamicPropertyEnumConverter : EnumConverter
    {
        private readonly Type _enumType;

        public DynamicPropertyEnumConverter(Type type): base(type)
        {
            _enumType = type;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string output is offered, replacing the base set of destination types.
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The value becomes an integer so its member name can be found. A number with no named
            // member makes GetName return null, and GetField then throws ArgumentNullException.
            int val = Convert.ToInt32(value);
            var desc = (DescriptionAttribute)Attribute.GetCustomAttribute(_enumType.GetField(Enum.GetName(_enumType, val)), typeof(DescriptionAttribute));
            // A member without DescriptionAttribute is shown by value.ToString(), which is its
            // name.
            return desc == null ? value.ToString() : desc.Description;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Without a device descriptor, all values are offered unfiltered.
            if (!(context.Instance is IDeviceDescriptor descr))
                return base.GetStandardValues(context);
            var col = new ArrayList();
            var description = descr.GetDeviceDescription();
            foreach (var val in base.GetStandardValues(context))
            {
                // A value is kept unless one of its DeviceBrowsableAttribute instances reports it
                // as not browsable for this device. A member with no such attribute is always
                // listed.
                if (!Attribute.GetCustomAttributes(EnumType.GetField(Enum.GetName(EnumType, val)), typeof(DeviceBrowsableAttribute)).Cast<DeviceBrowsableAttribute>().Any(item => !item.IsBrowsable(description)))
                {
                    col.Add(val);
                }
            }
            return new StandardValuesCollection(col);
        }
        
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }
        
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {

            // GetFields also returns the enum's value__ field, which has no DescriptionAttribute
            // and is dropped by the null check. When descriptions repeat, the first matching field
            // wins.
            if (_enumType.GetFields()
                .Select(fi => new { fi, dna = (DescriptionAttribute)Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) })
                .Where(e => e.dna != null && (string)value == e.dna.Description)
                .Select(e => e.fi).FirstOrDefault() is FieldInfo fieldInfo)
                return Enum.Parse(_enumType, fieldInfo.Name);
            // Text that matches no description is parsed as a member name, case-sensitively.
            // Enum.Parse throws ArgumentException if nothing matches, and numeric text such as "3"
            // is accepted as the value 3.
            return Enum.Parse(_enumType, (string)value);
        }
    }
}
