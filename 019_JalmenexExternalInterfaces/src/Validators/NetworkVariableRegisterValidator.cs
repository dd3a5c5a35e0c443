/*
 * Checks that a proposed RS-485 register address lets the variable's whole register span fit
 * inside a window that starts at _startRegister. The window size is either the configured count or
 * a fixed bool limit. On failure it reports the allowed start range through the optional callback.
 * The next validator is handed to the base class for chaining.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Validators
{
    public sealed class NetworkVariableRegisterValidator : BaseValidator<IRs485VariableInfo>
    {
        public const int MaxBoolVariableRegisterValue = 4096;

        private readonly int _startRegister;
        private readonly int _registerCount;

        public NetworkVariableRegisterValidator(int startRegister, int registerCount,
            BaseValidator<IRs485VariableInfo> next = null) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Register);
            _startRegister = startRegister;
            _registerCount = registerCount;
        }

        protected override bool IsValidValue(object newValue, IRs485VariableInfo owner, Action<string> errorCallback)
        {
            var currentRegisterCount = owner.GetRegisterCount();
            // Bool variables on a Master-mode device get the 4096-register window; all other cases
            // use the constructor's count.
            var registerCount = owner.GetDeviceModelInfo().Mode == Rs485Mode.Master
                        && owner.Type == VariableType.Bool
                    ? MaxBoolVariableRegisterValue
                    : _registerCount;
            uint register;
            // Text that is not a non-negative integer fails here and gets the same range message.
            if (!uint.TryParse(newValue.ToString(), out register))
            {
                if (errorCallback != null)
                    errorCallback(
                        string.Format(Properties.Resources.VariableAddressOutOfRange, _startRegister,
                            _startRegister + registerCount - currentRegisterCount));
                return false;
            }

            // For example, with start 100, count 10 and a 2-register variable, 100 to 108 pass,
            // but 109 fails because 109 + 2 exceeds 110.
            var result = register >= _startRegister && register + currentRegisterCount <= _startRegister + registerCount;

            if (!result && errorCallback != null)
                errorCallback(string.Format(Properties.Resources.VariableAddressOutOfRange, _startRegister,
                    _startRegister + registerCount - currentRegisterCount));

            return result;
        }
    }
}
