using Jalmenex.ExternalInterfaces;

namespace Jalmenex.DeviceModules
{
    /// <summary>
    /// Запрос проверки параметра модуля расширения; совпадает только с запросом того же параметра.
    /// </summary>
    public sealed class DeviceModuleRequest : IValidationRequest
    {
        private readonly DeviceModuleValidatingParameter _validatingParameter;

        public DeviceModuleRequest(DeviceModuleValidatingParameter validatingParameter)
        {
            _validatingParameter = validatingParameter;
        }

        public bool Equals(IValidationRequest request)
        {
            DeviceModuleRequest deviceModuleRequest = request as DeviceModuleRequest;
            // Matches only another DeviceModuleRequest whose parameter compares equal by ==; null
            // or any other request type gives false.
            return deviceModuleRequest != null && _validatingParameter == deviceModuleRequest._validatingParameter;
        }

        public override string ToString()
        {
            return _validatingParameter.ToString();
        }
    }
}
