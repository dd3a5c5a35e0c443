/*
 * Validates the RS-485 registers-per-request setting: a value is accepted when its text parses as
 * an unsigned integer between 2 and 48 inclusive.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Validators
{
    public sealed class Rs485RegistersPerRequestCountValidator : BaseValidator<IRs485DeviceInfo>
    {
        private const int MinValue = 2;
        private const int MaxValue = 48;

        public Rs485RegistersPerRequestCountValidator(BaseValidator<IRs485DeviceInfo> next = null) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.RegistersPerRequestCount);
        }

        protected override bool IsValidValue(object newValue, IRs485DeviceInfo owner, Action<string> errorCallback = null)
        {
            // Null throws; every other rejected value is reported through the optional callback.
            if (newValue == null)
            {
                throw new ArgumentException($"{nameof(newValue)}");
            }

            // Text such as "-3", "abc" or "49" fails here, and the callback receives the range
            // message formatted with 2 and 48.
            if (uint.TryParse(newValue.ToString(), out var number) && number >= MinValue && number <= MaxValue)
            {
                return true;
            }
            
            errorCallback?.Invoke(string.Format(Resources.RangeError, MinValue, MaxValue));
            return false;
        }
    }
}
