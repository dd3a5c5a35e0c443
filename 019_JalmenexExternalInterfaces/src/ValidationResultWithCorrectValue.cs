/*
 * A validation result that also carries a corrected value; result and optional message go to the
 * base.
 */
namespace Jalmenex.ExternalInterfaces;
public sealed class ValidationResultWithCorrectValue : ValidationResult
{
    public ValidationResultWithCorrectValue(bool result, object correctValue, string message = null) : base(result, message)
    {
        CorrectValue = correctValue;
    }
}
