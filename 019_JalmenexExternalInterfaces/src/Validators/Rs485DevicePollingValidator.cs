/*
 * Validates a device polling interval as one link of a validator chain. It accepts unsigned
 * integers from 0 to 65535. On failure it reports a range message through the optional callback.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор интервала опроса устройства.
    /// </summary>
    public sealed class Rs485DevicePollingValidator : BaseValidator<IRs485DeviceInfo>
    {
        #region consts
        private const Int32 MinValue = 0;
        private const Int32 MaxValue = UInt16.MaxValue;
        #endregion

        #region constructors
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public Rs485DevicePollingValidator(BaseValidator<IRs485DeviceInfo> next = null)
            : base(next)
        {
            // The base IsValid runs this check only for DevicePolling requests.
            _request = new Rs485Request(Rs485ValidatingParameter.DevicePolling);
        }
        #endregion

        #region override funcs
        /// <summary>
        /// Проверить значение свойства DevcePolling на корректность.
        /// </summary>
        protected override Boolean IsValidValue(Object newValue, IRs485DeviceInfo owner, Action<String> errorCallback)
        {
            // A null value throws instead of being reported through the callback.
            if (newValue == null) throw new ArgumentException();

            UInt32 intValue;
            // Parsing as UInt32 already rules out negative text, so only the upper bound is
            // checked. For example, "65535" passes and "65536" fails.
            var result = UInt32.TryParse(newValue.ToString(), out intValue) && intValue <= MaxValue;

            if (!result && errorCallback != null)
            {
                // MinValue appears here only in the message text.
                errorCallback(String.Format(Resources.RangeError, MinValue, MaxValue));
            }

            return result;
        }
        #endregion
    }
}
