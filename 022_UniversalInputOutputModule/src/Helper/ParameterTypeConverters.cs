/*
 * Converts parameter values to and from text for a property grid. IndependentSingleTypeConverter
 * reads floats with either a comma or a dot as the decimal point and always writes them in the
 * invariant culture. ListValueTypeConverter stores an item's integer index: the grid offers only
 * the items' indexes, shows each as its item text through ConvertTo, and turns typed text back
 * through ConvertFrom. Other values and target types go to the base converters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Jalmenex.ProgrammableRelay;

namespace UniversalInputOutputModule.Helper
{
    /// <summary>
    /// Single converter independent of the current culture: a comma or a dot is the decimal point.
    /// </summary>
    internal sealed class IndependentSingleTypeConverter : SingleConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Replacing the comma lets "1,5" and "1.5" both parse as 1.5.
            return value is string text
                ? float.Parse(text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture)
                : base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // The caller's culture is ignored, so 1.5f is always written as "1.5".
            return base.ConvertTo(context, CultureInfo.InvariantCulture, value, destinationType);
        }
    }

    /// <summary>
    /// Converter of an "enum" parameter type: the value is an item's Index, shown as its text.
    /// </summary>
    internal sealed class ListValueTypeConverter : TypeConverter
    {
        private readonly List<ItemEnum> _items;

        public ListValueTypeConverter(IEnumerable<ItemEnum> items)
        {
            // A null item list gives an empty converter, and every conversion then falls back to
            // the plain index digits.
            _items = items?.ToList() ?? new List<ItemEnum>();
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => true;

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) =>
            new(_items.Select(item => item.Index).ToArray());

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
            sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

        /// <summary>
        /// The item's text is matched first, then the text is read as an index.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is not string text)
                return base.ConvertFrom(context, culture, value);
            // If several items share a text, the first one wins; text matching no item must be an
            // integer such as "3", or int.Parse throws.
            return _items.FirstOrDefault(item => item.Value == text)?.Index ?? int.Parse(text, CultureInfo.InvariantCulture);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof(string) || value == null)
                return base.ConvertTo(context, culture, value, destinationType);
            var index = Convert.ToInt32(value, CultureInfo.InvariantCulture);
            // An index with no item is shown as its digits, for example 7 becomes "7".
            return _items.FirstOrDefault(item => item.Index == index)?.Value ?? index.ToString(CultureInfo.InvariantCulture);
        }
    }
}
