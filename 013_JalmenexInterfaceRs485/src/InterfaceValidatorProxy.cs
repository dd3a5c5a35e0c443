/*
 * Creates a validator for IRs485InterfaceInfo on first request and caches it: a
 * Rs485InterfaceTimeoutValidator wrapping a Rs485InterfaceDeviceQtyValidator built with null.
 */
using Jalmenex.ExternalInterfaces;
using Validators = Jalmenex.ExternalInterfaces.Validators;

namespace Jalmenex.InterfaceRs485
{
    #region Класс проверки

    sealed class InterfaceValidatorProxy
    {
        Validators.BaseValidator<IRs485InterfaceInfo> _interfaceValidator;

        internal Validators.BaseValidator<IRs485InterfaceInfo> GetInterfaceValidator()
        {
            // The ??= pattern builds the chain only while the field is null, so every later call
            // returns that same instance.
            return _interfaceValidator ?? (_interfaceValidator =
                new Validators.Rs485InterfaceTimeoutValidator(
                    new Validators.Rs485InterfaceDeviceQtyValidator(null)));
        }
    }

    #endregion
}
