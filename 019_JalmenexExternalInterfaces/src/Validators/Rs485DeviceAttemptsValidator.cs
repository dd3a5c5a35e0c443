/*
 * Validates a device's attempt count as one link of a validator chain. It parses the value's text
 * as an unsigned integer and accepts 0 to 255. On failure it passes the bounds to the optional
 * callback in a range message.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор количества циклов ожидания ответа от устройства.
    /// </summary>
    public sealed class Rs485DeviceAttemptsValidator : BaseValidator<IRs485DeviceInfo>
    {
        #region consts
        private const Int32 MinValue = 0;
        private const Int32 MaxValue = 255;
        #endregion

        #region c`tor
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public Rs485DeviceAttemptsValidator(BaseValidator<IRs485DeviceInfo> next = null)
            : base(next)
        {
            // The base IsValid runs this check only for DeviceAttempts requests.
            _request = new Rs485Request(Rs485ValidatingParameter.DeviceAttempts);
        }
        #endregion

        #region override funcs
        /// <summary>
        /// Проверить значение.
        /// </summary>
        protected override Boolean IsValidValue(Object newValue, IRs485DeviceInfo owner, Action<String> errorCallback)
        {
            // A null value throws instead of being reported through the callback.
            if (newValue == null) throw new ArgumentException();

            var strValue = newValue.ToString();

            UInt32 intValue;
            Boolean result = false;
            // Any value that parses passes the lower bound. For example, "255" passes, while
            // "256", "-1" and "abc" fail.
            if (UInt32.TryParse(strValue, out intValue))
            {
                result = intValue >= MinValue && intValue <= MaxValue;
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
