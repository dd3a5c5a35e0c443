/*
 * Builds a digit pattern for a float value from the model's CharactersCount, Precision, MinValue
 * and MaxValue properties. The pattern is an optional minus sign, then integer zeros, then a point
 * and fractional zeros. A missing count or precision falls back to the constants, and missing
 * bounds give no sign.
 */
using System;
using System.Linq;
using System.Text;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters
{
    public sealed class FloatStringFormatter : ITextFormatter
    {
        private const int DefaultPrecision = 2;
        private const int DefaultCharactersCount = 5;

        /// <summary>
        /// Example: CharactersCount 5, Precision 2 and MinValue -10 give "-", then 5 - 2 = 3 zeros,
        /// then ".00", so the result is "-000.00". Convert.ToInt32 throws if a present property
        /// value cannot be converted.
        /// </summary>
        public string Format(IPropertyProvider model)
        {
            var charactersCountProperty = model.TryGetProperty("CharactersCount");
            var precisionProperty = model.TryGetProperty("Precision");
            var charactersCount = charactersCountProperty != null
                                    ? Convert.ToInt32(charactersCountProperty.Value)
                                    : DefaultCharactersCount;
            var precision = precisionProperty != null
                                    ? Convert.ToInt32(precisionProperty.Value) : DefaultPrecision;
            var stringBuilder = new StringBuilder();

            stringBuilder.Append(GetSignSymbol(model));
            var zeroCount = charactersCount - precision;

            // A precision larger than the count would give a negative repeat count, which
            // Enumerable.Repeat rejects, so one integer zero is used instead. Example: count 2 and
            // precision 4 give "0.0000". An equal count and precision leave zero integer digits,
            // as in ".00".
            if (zeroCount < 0)
            {
                zeroCount = 1;
            }

            stringBuilder.Append(new string(Enumerable.Repeat('0', zeroCount).ToArray()));

            // A precision of 0 or less adds no decimal point, so the pattern holds only integer
            // zeros.
            if (precision > 0)
            {
                stringBuilder.Append('.');
                stringBuilder.Append(new string(Enumerable.Repeat('0', precision).ToArray()));
            }
            return stringBuilder.ToString();
        }
        
        /// <summary>
        /// Returns "-" when either bound is negative. Both bounds must be present for a sign to
        /// appear at all.
        /// </summary>
        private static string GetSignSymbol(IPropertyProvider model)
        {
            var maxValueProperty = model.TryGetProperty("MaxValue");
            var minValueProperty = model.TryGetProperty("MinValue");
            
            if (maxValueProperty == null || minValueProperty == null)
                return "";

            var maxValue = Convert.ToDouble(maxValueProperty.Value);
            var minValue = Convert.ToDouble(minValueProperty.Value);

            return maxValue >= 0 && minValue >= 0 ? "" : "-";
        }
    }
}
