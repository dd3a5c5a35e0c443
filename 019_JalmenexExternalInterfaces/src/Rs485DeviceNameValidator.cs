/*
 * Validates a device name as one link of a validator chain. A name passes when its length is from
 * 1 to 14 characters. On failure it reports a formatted message through the optional callback and
 * returns false.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ExternalInterfaces.Validators;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Валидатор имени устройства.
    /// </summary>
    public sealed class Rs485DeviceNameValidator : BaseValidator<IRs485DeviceInfo>
    {
        #region consts
        /// <summary>
        /// Минимальная длина имени устройства.
        /// </summary>
        public const Int32 MinLength = 1;
        /// <summary>
        /// Максимальная длина имени устройства.
        /// </summary>
        public const Int32 MaxLength = 14;
        #endregion

        #region override funcs
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public Rs485DeviceNameValidator(BaseValidator<IRs485DeviceInfo> next = null)
            : base(next)
        {
            // The base IsValid runs this check only when the caller's request equals this
            // DeviceName request. Other requests skip it and go on to the next validator.
            _request = new Rs485Request(Rs485ValidatingParameter.DeviceName);
        }

        /// <summary>
        /// Проверить значение свойства DeviceName.
        /// </summary>
        protected override Boolean IsValidValue(Object newDeviceName, IRs485DeviceInfo owner, Action<String> errorCallback)
        {
            // A null value throws instead of being reported through the callback. A value that is
            // not a string makes the cast below throw InvalidCastException.
            if (newDeviceName == null) throw new ArgumentException();

            var strDeviceName = (String)newDeviceName;

            // For example, "" fails, a 14-character name passes, and a 15-character name fails.
            var result = !String.IsNullOrEmpty(strDeviceName) && strDeviceName.Length >= MinLength && strDeviceName.Length <= MaxLength;

            if (!result && errorCallback != null)
            {
                // The message gets both bounds, 1 and 14.
                errorCallback(String.Format(Resources.DeviceNameError, MinLength, MaxLength));
            }

            return result;
        }
        #endregion
    }
}
