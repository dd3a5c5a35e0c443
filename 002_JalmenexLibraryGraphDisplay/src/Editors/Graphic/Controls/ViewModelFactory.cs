/*
 * Picks the view model class for a control model from the model's full type-name string. For the
 * integer, float, time and IP editors it also builds a formatter that turns the model into a
 * string of zeros, dots, colons or a minus sign. The integer and float formatters size that string
 * from the MaxValue, MinValue and Precision properties, and the time formatter picks it from
 * DateTimeStyle. Each formatter is passed as a delegate, so it runs whenever
 * VariableEditorViewModel calls it, not when the factory runs.
 */
using System;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public static class ViewModelFactory
    {
        #region public methods

        /// <summary>
        /// The match is on the exact text of model.Type, so a renamed or differently namespaced
        /// model type, or a null Type, falls to the default branch and gets a plain
        /// VisualControlViewModel. The four editor kinds share one class and differ only in the
        /// formatter passed.
        /// </summary>
        public static VisualControlViewModel CreateViewModel(VisualControlModel model)
        {
            switch (model.Type)
            {
                case "Jalmenex.LibraryGraphDisplay.Models.LabelModel":
                    return new LabelViewModel(model);
                case "Jalmenex.LibraryGraphDisplay.Models.DynamicTextModel":
                    return new DynamicTextViewModel(model);
                case "Jalmenex.LibraryGraphDisplay.Models.IntegerEditorModel":
                    return new VariableEditorViewModel(model, ToIntegerString);
                case "Jalmenex.LibraryGraphDisplay.Models.FloatEditorModel":
                    return new VariableEditorViewModel(model, ToFloatString);
                case "Jalmenex.LibraryGraphDisplay.Models.TimeModel":
                    return new VariableEditorViewModel(model, ToTimeString);
                case "Jalmenex.LibraryGraphDisplay.Models.IpModel":
                    return new VariableEditorViewModel(model, ToIpString);
                case "Jalmenex.LibraryGraphDisplay.Models.IndicationModel":
                    return new IndicationViewModel(model);
                case "Jalmenex.LibraryGraphDisplay.Models.BarModel":
                    return new BarViewModel(model);
                default:
                    return new VisualControlViewModel(model);
            }
        }

        #endregion

        #region private methods

        private static string ToIntegerString(VisualControlModel model)
        {
            const string defaultValue = "00000";

            BasePropertyElement maxValueProperty = model.GetProperty("MaxValue");
            BasePropertyElement precision = model.GetProperty("Precision");

            // With neither property, a fixed five-zero string is returned.
            if (maxValueProperty == null && precision == null)
            {
                return defaultValue;
            }

            // With MaxValue but no Precision, the maximum's own text is returned as is, not
            // replaced by zeros.
            if (precision == null)
            {
                return maxValueProperty.Value?.ToString() ?? defaultValue;
            }

            // MaxValue is only a length source here; its digits are replaced by zeros below.
            string maxValue = maxValueProperty?.Value?.ToString() ?? defaultValue;
            // Convert.ToInt32 turns a null Value into 0, which takes the no-decimal branch.
            var numberOfDecimal = Convert.ToInt32(precision.Value);
            string zeros = new string(Enumerable.Repeat('0', maxValue.Length).ToArray());

            // A point is only inserted when at least one integer digit stays before it. Example:
            // MaxValue 1000 and Precision 2 give four zeros, and the point goes in at index 2,
            // giving "00.00". Precision 4 or more returns "0000" with no point.
            if (numberOfDecimal == 0 || maxValue.Length <= numberOfDecimal)
            {
                return zeros;
            }

            return zeros.Insert(maxValue.Length - numberOfDecimal, ".");
        }

        /// <summary>
        /// Builds an optional leading minus, a run of zeros as wide as the widest integer part of
        /// the range, and then a fractional part set by Precision.
        /// </summary>
        private static string ToFloatString(VisualControlModel model)
        {
            string NumberByCharsCount(int numberOfChars)
            {
                var charArray = new char[numberOfChars];
                for (int index = 0; index < numberOfChars; index++)
                {
                    charArray[index] = '0';
                }
                return new string(charArray);
            }

            BasePropertyElement maxValueProperty = model.GetProperty("MaxValue");
            BasePropertyElement minValueProperty = model.GetProperty("MinValue");

            // Is true only when both bounds are present and both are below zero, so a range that
            // crosses zero gets no minus sign.
            bool IsNegativeOnly()
            {
                if (maxValueProperty?.Value != null)
                {
                    if (minValueProperty?.Value != null)
                    {
                        if (Convert.ToDouble(maxValueProperty.Value) < 0.0)
                        {
                            return Convert.ToDouble(minValueProperty.Value) < 0.0;
                        }
                    }
                }

                return false;
            }

            // Counts the integer digits needed for the larger magnitude of the two bounds,
            // ignoring the sign and the fraction.
            int SelectMaxSymbolsCountForIntBasedDeviceControl()
            {
                BasePropertyElement maxValue = model.GetProperty("MaxValue");
                BasePropertyElement minValue = model.GetProperty("MinValue");

                if (maxValue == null || minValue == null)
                {
                    // If either bound is missing, the width falls back to the digit count of
                    // int.MaxValue, which is 10.
                    return int.MaxValue.ToString().Length;
                }

                double maxDouble = Math.Truncate(Convert.ToDouble(maxValue.Value));
                double minDouble = Math.Truncate(Convert.ToDouble(minValue.Value));

                const int int32MaxValue = Int32.MaxValue;
                const int int32MinValue = Int32.MinValue;

                // Bounds outside the Int32 range are capped at the same width of 10 digits.
                if (maxDouble > int32MaxValue || minDouble < int32MinValue)
                {
                    return 10;
                }

                // Example: MaxValue 250.7 and MinValue -12.3 truncate to 250 and -12, whose
                // magnitudes have 3 and 2 digits, so the width is 3.
                return Math.Max(Math.Abs(maxDouble).ToString().Length, Math.Abs(minDouble).ToString().Length);
            }

            string delimiter = IsNegativeOnly() ? "-" : "";
            int maxSymbolsCountForIntBasedDeviceControl = SelectMaxSymbolsCountForIntBasedDeviceControl();

            BasePropertyElement precision = model.GetProperty("Precision");

            // Without a Precision property, one fractional zero is still added; with the example
            // above this gives "000.0".
            if (precision == null)
            {
                return delimiter + NumberByCharsCount(maxSymbolsCountForIntBasedDeviceControl) + ".0";
            }

            var numberOfDecimal = Convert.ToInt32(precision.Value);

            if (numberOfDecimal == 0)
            {
                // Precision 0 drops the point entirely, giving "000" for the example.
                return delimiter + NumberByCharsCount(maxSymbolsCountForIntBasedDeviceControl);
            }

            // Example: Precision 2 with a width of 3 gives "000.00", or "-000.00" when both bounds
            // are negative.
            string number = NumberByCharsCount(numberOfDecimal);
            string maxSymbolPerControl = NumberByCharsCount(maxSymbolsCountForIntBasedDeviceControl);

            return delimiter + maxSymbolPerControl + "." + number;
        }

        /// <summary>
        /// Returns a fixed sample string for each DateTimeStyle value, or an empty string when the
        /// property is missing.
        /// </summary>
        private static string ToTimeString(VisualControlModel model)
        {
            BasePropertyElement property = model.GetProperty("DateTimeStyle");

            if (property == null)
            {
                return "";
            }

            // Enum.ToObject turns the stored numeric value into a DateTimeExtendedStyle, and a
            // value that matches none of the cases falls through to the empty string.
            Object value = Enum.ToObject(typeof(DateTimeExtendedStyle), property.Value);

            if (value is DateTimeExtendedStyle intProp)
            {
                switch (intProp)
                {
                    case DateTimeExtendedStyle.DayMonth:
                        return "01.01";

                    case DateTimeExtendedStyle.DayMonthYear:
                        return "01.01.2000";

                    case DateTimeExtendedStyle.MonthYear:
                        return "01.2000";

                    case DateTimeExtendedStyle.HourMinute:
                        return "00:00";

                    case DateTimeExtendedStyle.HourMinuteSecond:
                        return "00:00:00";

                    case DateTimeExtendedStyle.MinuteSecond:
                        return "00:00";

                    case DateTimeExtendedStyle.DayMonthYearHourMinuteSecond:
                        return "01.01.2000 00:00:00";
                }
            }

            return "";
        }

        /// <summary>
        /// The model is ignored; every IP editor gets the same dotted four-group pattern.
        /// </summary>
        private static string ToIpString(VisualControlModel model)
        {
            return "000.000.000.000";
        }

        #endregion
    }
}
