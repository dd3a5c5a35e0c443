/*
 * Validation request with an Equals overload typed to other requests, separate from object.Equals.
 */
namespace Jalmenex.ExternalInterfaces
{
    public interface IValidationRequest
    {
        bool Equals(IValidationRequest request);
    }
}
