/*
 * Limits the device count of an RS-485 interface to MaxDeviceQty. On failure, the optional
 * callback gets the address-range message.
 */
using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.Validators
{
    public sealed class Rs485InterfaceDeviceQtyValidator : BaseValidator<IRs485InterfaceInfo>
    {
        /// <summary>
        /// This is a public const, so other assemblies compile in 16 and must be rebuilt if it
        /// changes.
        /// </summary>
        public const int MaxDeviceQty = 16;

        public Rs485InterfaceDeviceQtyValidator(BaseValidator<IRs485InterfaceInfo> next = null)
            : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.DeviceQty);
        }

        protected override bool IsValidValue(object newValue, IRs485InterfaceInfo owner, Action<string> errorCallback)
        {
            // Only a boxed int gets past this check, so null, strings and long throw. For example,
            // 16 passes and 17 fails.
            if (!(newValue is int))
            {
                throw new ArgumentException();
            }

            bool result = (int)newValue <= MaxDeviceQty;
            if (!result && errorCallback != null)
            {
                errorCallback(string.Format(Resources.DeviceAddError, MaxDeviceQty));
            }

            return result;
        }
    }
}
