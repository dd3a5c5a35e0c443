using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Jalmenex.ExternalInterfaces;
/// <summary>
/// Shows enum values by their Description attribute and parses those descriptions back.
/// </summary>
public class EnumTypeConverter : EnumConverter
{
    public EnumTypeConverter(Type type) : base(type) { }

    public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) => destType == typeof(string);

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destType)
    {
        // Undefined values, such as combined flags, convert to null.
        if (!Enum.IsDefined(EnumType, value))
            return null;

        //Get the member value of enum.

        FieldInfo field = EnumType.GetField(Enum.GetName(EnumType, value));

        //Get the DescriptionAttribute of this enum member.
        var myDesc = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute), true);

        if(myDesc is null)
            //With no specific description, use just ToString.
            return value.ToString();
        else
            //Return the description.
            return myDesc.Description;
    }

    public override bool CanConvertFrom(ITypeDescriptorContext context, Type srcType) => srcType == typeof(string);

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
        //Get the string from value.
        string str = (string)value;

        //Iterate all member fields of given enum.
        foreach (FieldInfo field in EnumType.GetFields())
        {
            var myDesc = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            if (myDesc is not null)
            {
                // Matching is exact and case-sensitive.
                if(str == myDesc.Description)
                    return Enum.Parse(EnumType, field.Name);

            }
        }

        //Default using Enum.Parse method.
        return Enum.Parse(EnumType, str);
    }
}
