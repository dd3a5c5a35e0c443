/*
 * Converts relay parameter values for property-grid-style editing, reading each parameter's
 * TypeParameter by casting the context's property descriptor to IParameterPropertyDescriptor. For
 * enum types it offers the enum fields as an exclusive drop-down and shows each value by its
 * DescriptionAttribute text. It parses that text back through a description-to-name table that
 * GetStandardValues fills in the shared enums field. Other types go through Convert.ChangeType
 * and, when both MinValue and MaxValue are set, an inclusive range check. For the caught exception
 * types, a failed conversion sets the parameter's Error to a resource message and returns null.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Jalmenex.ProgrammableRelay.Modus
{
    public class ParameterConverter : TypeConverter
    {
        /// <summary>
        /// Maps display text (description, or field name when there is none) to the enum field
        /// name; rebuilt on every GetStandardValues call, so ConvertFrom calls that first.
        /// </summary>
        Dictionary<object, string> enums;

        static bool TypeIsEnum(Type type)
        {
            // Only a type whose direct base is Enum counts, so a nullable enum (base ValueType) is
            // handled as a plain value.
            return type.BaseType == typeof(Enum);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            IParameterInfoEx info = (IParameterInfoEx)((IParameterPropertyDescriptor)context.PropertyDescriptor).Parameter;

            return TypeIsEnum(info.TypeParameter);
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            IParameterInfoEx info = (IParameterInfoEx)((IParameterPropertyDescriptor)context.PropertyDescriptor).Parameter;

            return TypeIsEnum(info.TypeParameter);
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            IParameterInfoEx info = (IParameterInfoEx)((IParameterPropertyDescriptor)context.PropertyDescriptor).Parameter;

            System.Reflection.FieldInfo[] fields = info.TypeParameter.GetFields();
            SortedDictionary<int, object> values = new SortedDictionary<int, object>();
            enums = new Dictionary<object, string>();

            foreach (FieldInfo field in fields)
            {
                // For an enum, GetFields also returns the instance backing field, which is marked
                // special-name and skipped here.
                if (!field.IsSpecialName)
                {
                    DescriptionAttribute descriptionAttribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
                    // Enum members are static fields, so the object passed to GetValue is ignored.
                    object value = field.GetValue(info.TypeParameter);
                    
                    // Keying by integer value orders the drop-down numerically; names sharing a
                    // value collapse to one entry, the later field winning.
                    values[Convert.ToInt32(value)] = value;

                    // Two fields with the same description overwrite each other, and only the
                    // later name stays reachable.
                    enums[descriptionAttribute != null ? descriptionAttribute.Description : field.Name] = field.Name;
                }
            }

            return new StandardValuesCollection(values.Values);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return true;
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            IParameterPropertyDescriptor propertyDescriptor = context.PropertyDescriptor as IParameterPropertyDescriptor;

            if (propertyDescriptor != null)
            {
                IParameterInfoEx parameter = (IParameterInfoEx)propertyDescriptor.Parameter;

                try
                {
                    if (TypeIsEnum(parameter.TypeParameter))
                    {
                        // Maps a display description back to a field name using the table that
                        // GetStandardValues builds for this parameter's type; an unknown key is
                        // reported as an unsupported value.
                        GetStandardValues(context);
                        string name;
                        // The lookup uses the incoming object as key, so only a value equal to a
                        // stored string is found.
                        if (enums.TryGetValue(value, out name))
                        {
                            return Enum.Parse(parameter.TypeParameter, name);
                        }

                        // Execution then falls through to return null.
                        propertyDescriptor.Parameter.Error = Resources.ParameterValueNotSupported;
                    }
                    else
                    {
                        object param_value = Convert.ChangeType(value, parameter.TypeParameter);

                        // A range check happens only when both bounds are non-empty; one bound
                        // alone is ignored.
                        if (!String.IsNullOrEmpty(parameter.MinValue) && !String.IsNullOrEmpty(parameter.MaxValue))
                        {
                            object param_min_value = Convert.ChangeType(parameter.MinValue, parameter.TypeParameter);
                            object param_max_value = Convert.ChangeType(parameter.MaxValue, parameter.TypeParameter);

                            // A type that does not implement IComparable throws
                            // InvalidCastException here, which is caught below.
                            IComparable comparable_value = (IComparable)param_value;

                            if (comparable_value != null)
                            {
                                int min_comparsion = comparable_value.CompareTo(param_min_value);
                                int max_comparsion = comparable_value.CompareTo(param_max_value);

                                // Bounds are inclusive: with MinValue "1" and MaxValue "10", input
                                // "10" compares 0 to the max and is accepted, while "11" compares
                                // 1 and is out of range.
                                if (min_comparsion >= 0 && max_comparsion <= 0)
                                {
                                    return param_value;
                                }
                            }

                            propertyDescriptor.Parameter.Error = Resources.ParameterValueOutOfRange;
                        }
                        else
                        {
                            return param_value;
                        }
                    }
                }
                catch (ArgumentException)
                {
                    propertyDescriptor.Parameter.Error = Resources.ParameterValueNotSupported;
                }
                catch (FormatException)
                {
                    propertyDescriptor.Parameter.Error = Resources.ParameterValueNotSupported;
                }
                catch (OverflowException)
                {
                    propertyDescriptor.Parameter.Error = Resources.ParameterValueNotSupported;
                }
                catch (InvalidCastException)
                {
                    propertyDescriptor.Parameter.Error = Resources.ParameterValueNotSupported;
                }

                // Reached after Error has been set, so callers get null instead of a value.
                return null;
            }

            // Without a parameter descriptor, the base TypeConverter behaviour applies.
            return base.ConvertFrom(context, culture, value);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string is offered as a target; ConvertTo shows enum values as their description
            // text.
            return destinationType == typeof(String);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
           object value, Type destinationType)
        {
            if (context != null)
            {
                IParameterInfoEx parameter = (IParameterInfoEx)((IParameterPropertyDescriptor)context.PropertyDescriptor).Parameter;

                //Если тип перечисления то вернем описание
                if (value != null && TypeIsEnum(parameter.TypeParameter))
                {
                    // Values with no matching member, such as combined flags, yield null instead
                    // of text.
                    if (!Enum.IsDefined(parameter.TypeParameter, value))
                        return null;

                    DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(parameter.TypeParameter.GetField(Enum.GetName(parameter.TypeParameter, value)), typeof(DescriptionAttribute));

                    // Without a description the member name is shown, matching the key
                    // GetStandardValues stores, so the text converts back.
                    return attribute != null ? attribute.Description : value.ToString();
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
