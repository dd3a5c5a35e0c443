/*
 * Identifies a validation request by one Rs485ValidatingParameter value. Two requests match only
 * when both are Rs485Request objects holding the same value.
 */
namespace Jalmenex.ExternalInterfaces.Validators
{
    public sealed class Rs485Request : IValidationRequest
    {
        private readonly Rs485ValidatingParameter _validatingParameter;

        public Rs485Request(Rs485ValidatingParameter validatingParameter)
        {
            _validatingParameter = validatingParameter;
        }

        /// <summary>
        /// A null request or a request of another type gives false.
        /// </summary>
        public bool Equals(IValidationRequest request)
        {
            Rs485Request rs485Request = request as Rs485Request;
            return rs485Request != null && _validatingParameter == rs485Request._validatingParameter;
        }

        public override string ToString()
        {
            // Returns the enum member's name, for example "DeviceTimeout".
            return _validatingParameter.ToString();
        }
    }
}
