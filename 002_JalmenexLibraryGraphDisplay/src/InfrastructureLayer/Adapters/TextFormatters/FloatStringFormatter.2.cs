/*
 * Builds a zero-filled sample string for a float display from the model's CharactersCount and
 * Precision properties, using 5 and 2 when either is missing. A minus sign is prefixed when the
 * MinValue/MaxValue range allows negatives.
 */
using System.Text;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;

public sealed class FloatStringFormatter : ITextFormatter
{
    private const int DefaultPrecision = 2;
    private const int DefaultCharactersCount = 5;

    public string Format(IPropertyProvider model)
    {
        static string GetNegativeSign(IPropertyProvider model)
        {
            var max = model.TryGetProperty("MaxValue");
            var min = model.TryGetProperty("MinValue");
            if (max is null || min is null)
            {
                return "";
            }

            var maxValue = Convert.ToDouble(max.Value);
            var minValue = Convert.ToDouble(min.Value);
            // The sign is added only when both bounds exist and at least one of them is negative.
            // For example, min -10 with max 50 gives "-".
            return maxValue >= 0 && minValue >= 0 ? "" : "-";
        }

        var charactersCountProp = model.TryGetProperty("CharactersCount");
        var precisionProp = model.TryGetProperty("Precision");
        var characterCount = charactersCountProp is not null ? Convert.ToInt32(charactersCountProp.Value) : DefaultCharactersCount;
        var precision = precisionProp is not null ? Convert.ToInt32(precisionProp.Value) : DefaultPrecision;
        var result = new StringBuilder();
        result.Append(GetNegativeSign(model));
        // Precision counts toward the total, so 5 characters with precision 2 give "000.00". A
        // negative difference keeps one integer zero, so 3 and 4 give "0.0000". A difference of
        // zero gives none, so 2 and 2 give ".00".
        var countOfIntegerDigits = characterCount - precision;
        result.Append(new string(Enumerable.Repeat('0', countOfIntegerDigits >= 0 ? countOfIntegerDigits : 1).ToArray()));
        if (precision > 0)
        {
            result.Append('.');
            result.Append(new string(Enumerable.Repeat('0', precision).ToArray()));
        }

        return result.ToString();
    }
}
