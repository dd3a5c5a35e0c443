/*
 * Checks that an RS-485 interface's receive timeout is a whole number from 0 to 65535. It passes
 * the next validator to the base and tags itself with the InterfaceTimeout request.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор таймаута приема.
    /// </summary>
    public sealed class Rs485InterfaceTimeoutValidator : BaseValidator<IRs485InterfaceInfo>
    {
        private const int MinValue = 0;
        private const int MaxValue = 65535;

        public Rs485InterfaceTimeoutValidator(BaseValidator<IRs485InterfaceInfo> next = null)
            : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.InterfaceTimeout);
        }

        protected override bool IsValidValue(object newValue, IRs485InterfaceInfo owner, Action<string> errorCallback)
        {
            if (newValue == null)
            {
                throw new ArgumentException();
            }

            string strNewValue = newValue.ToString();
            uint value;
            // Text that does not parse as uint, such as "-1" or "abc", returns false at once
            // without calling errorCallback, unlike the device-timeout validator.
            if (!uint.TryParse(strNewValue, out value))
            {
                return false;
            }

            // For example, "65535" passes, while "65536" fails and reports the range 0..65535.
            bool result = value <= MaxValue;
            if (!result && errorCallback != null)
            {
                errorCallback(string.Format(Resources.RangeError, MinValue, MaxValue));
            }

            return result;
        }
    }
}
