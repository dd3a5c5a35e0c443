/*
 * Converts a uint parameter value to and from text for a property grid with a drop-down list. When
 * FirstStringIndex is negative, the value is shown as its plain number. Otherwise the value and
 * FirstStringIndex form an EnumValuePointer, and the text comes from EnumValueProvider, which
 * ConvertFrom also asks for the reverse lookup within ValuesCount entries. GetStandardValues
 * builds the list from the minimum and maximum of the ParameterViewModel being edited, and
 * exclusive standard values limit input to that list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;


namespace Jalmenex.ContainersVer2Module.DomainLayer.TypeConverters
{
    public class EnumTypeConverter : UInt32Converter
    {
        /// <summary>
        /// A negative value switches every conversion and the standard values list to plain numeric
        /// mode.
        /// </summary>
        private int _firstStringIndex;

        /// <summary>
        /// Read only when text is mapped back to a value, where it is passed to the provider along
        /// with the text and FirstStringIndex.
        /// </summary>
        private int _valuesCount;

        /// <summary>
        /// Starts as EmptyEnumValueProvider.Instance rather than null, so lookups do not hit a null
        /// reference before a provider is set.
        /// </summary>
        private IEnumValueProvider _enumValueProvider = EmptyEnumValueProvider.Instance;

        public int FirstStringIndex
        {
            get
            {
                return this._firstStringIndex;
            }
            set
            {
                this._firstStringIndex = value;
            }
        }

        public int ValuesCount
        {
            get
            {
                return this._valuesCount;
            }
            set
            {
                this._valuesCount = value;
            }
        }

        public IEnumValueProvider EnumValueProvider
        {
            get
            {
                return this._enumValueProvider;
            }
            set
            {
                this._enumValueProvider = value;
            }
        }

        #region Переопределение методов  базового класса

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value,
            Type destinationType)
        {
            if (destinationType != typeof(string))
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }

            int valueIndex;

            // A string input is either the numeric index or a display text, which is returned as is.
            if (value is string strValue)
            {
                if (!int.TryParse(strValue, out valueIndex))
                {
                    return strValue;
                }
            }
            else
            {
                // A non-string value becomes an index through Convert.ToInt32, so a uint above
                // int.MaxValue throws OverflowException.
                valueIndex = Convert.ToInt32(value);
            }

            // Example in numeric mode: the value 3 gives "3".
            if (this._firstStringIndex < 0)
            {
                return valueIndex.ToString(culture);
            }

            var stringPointer = new EnumValuePointer(valueIndex, this._firstStringIndex);

            return this._enumValueProvider.GetString(stringPointer);
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(
            ITypeDescriptorContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException(nameof(context));
            }

            // Standard values need the parameter's range, so the edited object must be a
            // ParameterViewModel; anything else throws InvalidOperationException.
            if (!(context.Instance is ParameterViewModel instance))
            {
                throw new InvalidOperationException();
            }

            return new TypeConverter.StandardValuesCollection(this.GetValuesFromParameter(instance).ToList());
        }

        /// <summary>
        /// Only text is accepted; any other input throws NotSupportedException without trying the
        /// base conversion.
        /// </summary>
        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            object value)
        {
            if (!(value is string strValue))
            {
                throw new NotSupportedException();
            }

            if (this._firstStringIndex < 0)
            {
                // In numeric mode the text must parse as a uint, so "-1" or "abc" throw
                // NotSupportedException.
                if (!UInt32.TryParse(strValue, out var result))
                {
                    throw new NotSupportedException();
                }

                return result;
            }

            var pointer = this._enumValueProvider.GetEnumValuePointer(
                strValue,
                this._firstStringIndex,
                this._valuesCount);

            // Text the provider does not recognize comes back as EnumValuePointer.Empty and is
            // rejected.
            if (pointer == EnumValuePointer.Empty)
            {
                throw new InvalidOperationException();
            }

            return Convert.ToUInt32(pointer.ValueIndex);
        }
        #endregion

        #region Вспомогательные методы

        private IEnumerable<object> GetValuesFromParameter(ParameterViewModel parameter)
        {
            // Both ends of the range are inclusive.
            var (min, max) = parameter.GetRange<int>();

            if (this._firstStringIndex < 0)
            {
                // Example: min 2 and max 5 give "2", "3", "4", "5". If max is below min by more
                // than one, Enumerable.Range throws ArgumentOutOfRangeException; if max equals min
                // minus one, the list is empty.
                return Enumerable.Range(min, max - min + 1).Select(
                    item => item.ToString(CultureInfo.CurrentCulture));
            }

            // The provider returns the texts for the pointers from min to max, all sharing the
            // same string index.
            return _enumValueProvider.GetStringRange(
                new EnumValuePointer(min, this._firstStringIndex),
                new EnumValuePointer(max, this._firstStringIndex));
        }
        #endregion
    }
}
