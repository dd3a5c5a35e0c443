/*
 * Checks a minimum and a maximum given as strings; each check receives both strings.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    public interface IMinMaxValueValidator
    {
        ValidationResult IsMinValueValid(string minValue, string maxValue);

        ValidationResult IsMaxValueValid(string minValue, string maxValue);
    }
}
