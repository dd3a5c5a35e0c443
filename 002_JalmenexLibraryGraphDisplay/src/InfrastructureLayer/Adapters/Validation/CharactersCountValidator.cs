/*
 * Validates a pair of text inputs together: a characters count that must be 1 to 10 and a number
 * of decimal places that must be 0 to 7. Each method first checks its own field's range. It then
 * checks the relation that decimal places must be fewer than characters. That cross check runs
 * only when the other field also parses and is in range, so a bad partner field never adds a
 * second message.
 */
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

internal sealed class CharactersCountValidator
{
  private const int MinCharactersCount = 1;
  private const int MaxCharactersCount = 10;
  private const int MinDecimalPlaces = 0;
  private const int MaxDecimalPlaces = 7;

  /// <summary>
  /// Fails unless the count parses, is in range, and is greater than the decimal places. For
  /// example, count 3 with places 3 fails, and count 4 with places 3 succeeds.
  /// </summary>
  public ValidationResult ValidateCharactersCount(string charactersCount, string decimalPlaces)
  {
    if (!int.TryParse(charactersCount, out var charactersCountValue) || charactersCountValue > MaxCharactersCount ||
        charactersCountValue < MinCharactersCount)
    {
      return new ValidationResult(string.Format(Resources.ErrorValueRangeWithoutBold, MinCharactersCount, MaxCharactersCount));
    }

    // If decimalPlaces is unparsable or out of range, this test is false and the count is
    // accepted; ValidateDecimalPlaces reports that field instead.
    if (int.TryParse(decimalPlaces, out var decimalPlacesValue) && decimalPlacesValue <= MaxDecimalPlaces &&
        decimalPlacesValue >= MinDecimalPlaces && charactersCountValue <= decimalPlacesValue)
    {
      return new ValidationResult(Resources.CharactersCountValidationError);
    }

    return ValidationResult.Success;
  }

  /// <summary>
  /// Mirrors ValidateCharactersCount from the decimal-places side, with a different message. For
  /// example, places 5 with count 5 fails, and places 4 with count 5 succeeds.
  /// </summary>
  public ValidationResult ValidateDecimalPlaces(string charactersCount, string decimalPlaces)
  {
    if (!int.TryParse(decimalPlaces, out var decimalPlacesValue) || decimalPlacesValue > MaxDecimalPlaces ||
        decimalPlacesValue < MinDecimalPlaces)
    {
      return new ValidationResult(string.Format(Resources.ErrorValueRangeWithoutBold, MinDecimalPlaces, MaxDecimalPlaces));
    }

    if (int.TryParse(charactersCount, out var charactersCountValue) && charactersCountValue <= MaxCharactersCount &&
        charactersCountValue >= MinCharactersCount && decimalPlacesValue >= charactersCountValue)
    {
      return new ValidationResult(Resources.PrecisionToBigValidationError);
    }

    return ValidationResult.Success;
  }
}
