/*
 * Validates a device address as one link of a validator chain. It parses the value's text as an
 * unsigned integer and accepts 1 to 254. On failure it reports a range message through the
 * optional callback.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор адреса устройства.
    /// </summary>
    public sealed class Rs485DeviceAddressValidator : BaseValidator<IRs485DeviceInfo>
    {
        #region consts
        private const Int32 MinValue = 1;
        private const Int32 MaxValue = 254;
        #endregion

        #region override funcs
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public Rs485DeviceAddressValidator(BaseValidator<IRs485DeviceInfo> next = null)
            : base(next)
        {
            // The base IsValid runs this check only for DeviceAddress requests.
            _request = new Rs485Request(Rs485ValidatingParameter.DeviceAddress);
        }

        /// <summary>
        /// Проверить значение свойства DeviceAddress на корректность.
        /// </summary>
        protected override Boolean IsValidValue(Object newValue, IRs485DeviceInfo owner, Action<String> errorCallback)
        {
            if (newValue == null) throw new ArgumentException();

            // Going through ToString accepts both numeric and string values.
            var strAddress = newValue.ToString();

            UInt32 intAddress;
            Boolean result = false;
            // Negative or non-numeric text fails to parse, so the result stays false. For example,
            // "0" fails, "254" passes and "255" fails.
            if (UInt32.TryParse(strAddress, out intAddress))
            {
                result = intAddress >= MinValue && intAddress <= MaxValue;
            }

            if (!result && errorCallback != null)
            {
                errorCallback(String.Format(Resources.RangeError, MinValue, MaxValue));
            }

            return result;
        }
        #endregion
    }
}
