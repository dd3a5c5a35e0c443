/*
 * Renders a float as fixed-width text for a multi-binding and parses edited text back. Convert
 * rounds the value through RoundValue, then builds the sign, the integer part and the fraction. It
 * fills each digit slot with '#' when the integer part does not fit or the value is infinite.
 * ConvertBack reads '#' text as an infinity, so a hashed display maps back to an out-of-range
 * value.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal class FloatValueToStringConverter : IMultiValueConverter
{
    private const int RequiredValuesCount = 4;
    private const char CharacterOutOfRangeDigit = '#';
    private const char CharacterZero = '0';
    private const char CharacterSeparator = '.';
    private const char CharacterSeparatorToReplace = ',';
    private const char CharacterMinus = '-';

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Expects, in order, the number, the total digit count, the zero-padding flag and the
        // fractional digit count.
        if (values.Length < RequiredValuesCount)
        {
            throw new NotImplementedException();
        }
        var value = System.Convert.ToSingle(values[0]);
        var charactersCount = System.Convert.ToInt32(values[1]);
        var isZeroVisible = System.Convert.ToBoolean(values[2]);
        var precision = System.Convert.ToInt32(values[3]);
        var roundedValue = RoundValue(value, precision);
        // The sign is dropped here and written separately, so the lengths measured below count
        // digits only.
        var valueString = Math.Abs(roundedValue).ToString(CultureInfo.InvariantCulture);

        int decimalIndex = valueString.IndexOf(CharacterSeparator);
        int integerPartLength = decimalIndex > 0 ? decimalIndex : valueString.Length;
        // This is the number of integer digits available: 5 characters with precision 2 leave 3.
        var expectedDecimalLength = charactersCount - precision;
        bool isNumberOutOfRange = integerPartLength > expectedDecimalLength ||
                                  value == float.PositiveInfinity ||
                                  value == float.NegativeInfinity;

        var builder = new StringBuilder();
        // The minus is written even in the hashed form, so negative infinity shows as "-###.##"
        // and ConvertBack recovers the sign from it.
        if (value < 0)
        {
            builder.Append(CharacterMinus);
        }
        if (isNumberOutOfRange)
        {
            builder.Append(new string(CharacterOutOfRangeDigit, expectedDecimalLength));
        }
        else
        {
            // With 5 characters, precision 2 and padding on, 7 becomes "007" here and "007.00"
            // after the fraction step, while 1234.5 has four integer digits and becomes "###.##".
            if (isZeroVisible && integerPartLength < expectedDecimalLength)
            {
                builder.Append(new string(CharacterZero, expectedDecimalLength - integerPartLength));
            }
            builder.Append(valueString);
        }
        if (isNumberOutOfRange)
        {
            if (precision > 0)
            {
                builder.Append(CharacterSeparator);
            }
            builder.Append(new string(CharacterOutOfRangeDigit, precision));
        }
        else
        {
            var fractionalPartLength = decimalIndex > 0 ? valueString.Length - decimalIndex - 1 : 0;
            if (isZeroVisible && fractionalPartLength < precision)
            {
                if (decimalIndex <= 0)
                {
                    builder.Append(CharacterSeparator);
                }
                builder.Append(new string(CharacterZero, precision - fractionalPartLength));
            }
        }

        return builder.ToString();
    }

    /// <summary>
    /// Leaves a value alone when it has no more fractional digits than precision, and otherwise
    /// rounds halves away from zero (2.5 gives 3 at precision 0). A widened float such as 3.14f
    /// reads about 3.1400001049, so it usually gets rounded.
    /// </summary>
    private static double RoundValue(double value, int precision)
    {
        var stringValue = value.ToString(CultureInfo.InvariantCulture);
        var separatorIndex = stringValue.IndexOf(CharacterSeparator);

        if (separatorIndex < 0)
            return value;
        if ((stringValue.Length - separatorIndex - 1) <= precision)
            return value;

        return Math.Round(value, precision, MidpointRounding.AwayFromZero);
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        // Blank text becomes zero; the commas are then turned into dots, and any '#' reads as an
        // infinity whose sign comes from a '-' anywhere in the text.
        if (value is string text && string.IsNullOrWhiteSpace(text))
        {
            return new object[] { 0f };
        }
        string stringValue = value.ToString()!.Replace(CharacterSeparatorToReplace, CharacterSeparator);
        var result = stringValue.Contains(CharacterOutOfRangeDigit)
            ? (stringValue.Contains(CharacterMinus) ? float.NegativeInfinity : float.PositiveInfinity)
            : System.Convert.ToSingle(stringValue, CultureInfo.InvariantCulture);
        return new object[] { result };
    }
}
