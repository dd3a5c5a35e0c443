/*
 * Converts enumerated parameter values between unsigned integers and display text for property
 * editing. When FirstStringIndex is negative the text is the number itself. Otherwise the value
 * and FirstStringIndex form an EnumValuePointer that EnumValueProvider resolves to a string, and
 * ValuesCount bounds the reverse lookup. GetStandardValues offers a fixed list built from the
 * range of the ParameterViewModel being edited.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    public class EnumTypeConverter : UInt32Converter
    {
        /// <summary>
        /// Defaults to 0, which selects string lookup; a negative value selects plain numbers.
        /// </summary>
        private int _firstStringIndex;

        private int _valuesCount;

        /// <summary>
        /// Until replaced, string lookups go to EmptyEnumValueProvider.Instance.
        /// </summary>
        private IEnumValueProvider _enumValueProvider
            = DomainLayer.EmptyEnumValueProvider.Instance;

        public int FirstStringIndex
        {
            get => _firstStringIndex;
            set => _firstStringIndex = value;
        }

        public int ValuesCount
        {
            get => _valuesCount;
            set => _valuesCount = value;
        }

        public IEnumValueProvider EnumValueProvider
        {
            get => _enumValueProvider;
            set => _enumValueProvider = value;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            // A string value must parse as int, otherwise NotSupportedException is thrown. Other
            // values go through Convert.ToInt32, which throws OverflowException for a uint above
            // int.MaxValue.
            int convertedValue;
            switch (value)
            {
                case string stringValue:
                    if (int.TryParse(stringValue, out int result))
                    {
                        convertedValue = result;
                        break;
                    }
                    throw new NotSupportedException();
                default:
                    convertedValue = Convert.ToInt32(value);
                    break;
            }

            // Example: value 3 with FirstStringIndex 10 asks the provider for the string at
            // pointer (3, 10). With FirstStringIndex -1 the result is "3" formatted for the given
            // culture.
            return _firstStringIndex >= 0 ?
                _enumValueProvider.GetString(new EnumValuePointer(convertedValue, _firstStringIndex)) :
                convertedValue.ToString(culture);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // Exclusive standard values limit editing to the listed entries.
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }
            // The list depends on the edited parameter's range, so any other instance type is
            // rejected.
            if (!(context.Instance is ParameterViewModel parameter))
            {
                throw new InvalidOperationException();
            }

            return new StandardValuesCollection(GetValuesFromParameter(parameter).ToList());
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if(!(value is string inputString))
            {
                throw new NotSupportedException();
            }

            if (_firstStringIndex < 0)
            {
                if (!uint.TryParse(inputString, out var result))
                {
                    throw new NotSupportedException();
                }
                return result;
            }

            // The provider searches ValuesCount strings starting at FirstStringIndex. Text not
            // among them comes back as EnumValuePointer.Empty and raises
            // InvalidOperationException.
            EnumValuePointer pointer = _enumValueProvider.GetEnumValuePointer(inputString, _firstStringIndex, 
                _valuesCount);
            if (pointer == EnumValuePointer.Empty)
            {
                throw new InvalidOperationException();
            }

            return Convert.ToUInt32(pointer.ValueIndex);
        }

        private System.Collections.Generic.IEnumerable<object> GetValuesFromParameter(ParameterViewModel parameter)
        {
            var range = parameter.GetRange<int>();
            if (_firstStringIndex < 0)
            {
                // The range is inclusive: min 1 and max 3 give Enumerable.Range(1, 3), that is
                // "1", "2", "3". If max is two or more below min, the count is negative and
                // Enumerable.Range throws ArgumentOutOfRangeException.
                return Enumerable.Range(range.min, range.max - range.min + 1)
                    .Select(item => item.ToString(CultureInfo.CurrentCulture));
            }

            // In string mode both ends of the range become pointers that share FirstStringIndex,
            // and the provider returns the strings between them.
            return _enumValueProvider.GetStringRange(new EnumValuePointer(range.min, _firstStringIndex),
                new EnumValuePointer(range.max, _firstStringIndex));
        }
    }
}
