/*
 * Shows an integer in a fixed-width field for a multi-binding. Text too long for the width becomes
 * '#' repeated to the width, and shorter text is left-padded with zeros when padding is on.
 * ConvertBack turns blank text into 0 and hashed text into nines.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal class IntegerValueToStringConverter : IMultiValueConverter
{
    /// <summary>
    /// The values are the number, the field width and whether zero padding is on; a minus sign from
    /// ToString counts toward the width.
    /// </summary>
    private const int RequiredValuesCount = 3;
    private const char CharacterOutOfRangeDigit = '#';
    private const char CharacterZero = '0';
    private const char ReplacementCharacter = '9';

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.Length < RequiredValuesCount)
        {
            throw new NotImplementedException();
        }
        var value = values[0];
        var charactersCount = System.Convert.ToInt32(values[1]);
        var isZeroVisible = System.Convert.ToBoolean(values[2]);

        var displayedText = value.ToString() ?? string.Empty;

        bool IsNumberOutOfRange()
        {
            return displayedText.Length > charactersCount;
        }
        bool IsZeroesRequired()
        {
            return isZeroVisible && displayedText.Length < charactersCount;
        }

        // With width 4, the value 12345 shows as "####" and the value 42 with padding shows as
        // "0042".
        if (IsNumberOutOfRange())
        {
            displayedText = new string(Enumerable.Repeat(CharacterOutOfRangeDigit, charactersCount).ToArray());
        }
        else if (IsZeroesRequired())
        {
            var zeroesPrefix = new string(Enumerable.Repeat(CharacterZero, charactersCount - displayedText.Length).ToArray());
            displayedText = displayedText.Insert(0, zeroesPrefix);
        }

        return displayedText;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        if (value is string text && string.IsNullOrWhiteSpace(text))
        {
            return new object[] { 0U };
        }
        string stringValue = value.ToString()!;
        // ConvertBack has no width value, so the length of the hashed text sets the count of
        // nines: "####" gives 9999, the largest value that field can show.
        uint result = stringValue.Contains(CharacterOutOfRangeDigit)
            ? System.Convert.ToUInt32(new string(Enumerable.Repeat(ReplacementCharacter, stringValue.Length).ToArray()))
            : System.Convert.ToUInt32(value, CultureInfo.InvariantCulture);
        return new object[] { result };
    }
}
