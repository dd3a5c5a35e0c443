/*
 * A validation outcome. The shared Success instance is the only successful result here, because
 * the public constructor leaves IsSuccessful false and stores a message.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

public class ValidationResult
{
    public static ValidationResult Success { get; } = new (true, "");

    public ValidationResult(string message)
    {
        Message = message;
    }

    public bool IsSuccessful { get; }

    public string Message { get; }

    private ValidationResult(bool result, string message = "")
    {
        IsSuccessful = result;
        Message = message;
    }
}
