/*
 * Checks that an RS-485 device's receive timeout is a whole number from 0 to 65535 and reports the
 * range through an optional callback. The next validator goes to the base, and the request tags
 * the parameter checked.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор таймаута приема.
    /// </summary>
    public sealed class Rs485DeviceTimeoutValidator : BaseValidator<IRs485DeviceInfo>
    {
        private const int MinValue = 0;
        private const int MaxValue = 65535;

        public Rs485DeviceTimeoutValidator(BaseValidator<IRs485DeviceInfo> next = null)
            : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.DeviceTimeout);
        }

        protected override bool IsValidValue(object newValue, IRs485DeviceInfo owner, Action<string> errorCallback)
        {
            if (newValue == null)
            {
                throw new ArgumentException();
            }

            string strNewValue = newValue.ToString();
            uint value;
            bool result = false;
            // Text that is not an unsigned integer, such as "-5" or "abc", leaves result false and
            // also gets the range message. "70000" parses but fails the bound.
            if (uint.TryParse(strNewValue, out value))
            {
                result = value <= MaxValue;
            }

            if (!result && errorCallback != null)
            {
                errorCallback(string.Format(Resources.RangeError, MinValue, MaxValue));
            }

            return result;
        }
    }
}
