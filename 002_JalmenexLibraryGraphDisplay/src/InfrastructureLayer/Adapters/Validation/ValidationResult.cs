/*
 * Carries a pass/fail flag and a message. The message constructor always builds a failure, because
 * IsSuccessful keeps its default of false. Success is one shared passing instance with an empty
 * message.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation
{
    public class ValidationResult
    {
        public bool IsSuccessful { get; }

        public string Message { get; }

        private ValidationResult(bool result, string message = "")
        {
            IsSuccessful = result;
            Message = message;
        }

        public ValidationResult(string message)
        {
            Message = message;
        }

        public static ValidationResult Success { get; } = new ValidationResult(true);
    }
}
