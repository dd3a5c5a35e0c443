using System;
using System.Globalization;
using Jalmenex.DeviceModules.Models;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ExternalInterfaces.Validators;

namespace Jalmenex.DeviceModules
{
    /// <summary>
    /// Цепочка проверки значений модуля расширения.
    /// </summary>
    public sealed class ValidatorChainProxy
    {
        private BaseValidator<DeviceModuleModel> _moduleValidators;

        public BaseValidator<DeviceModuleModel> GetModuleValidators()
        {
            // Built once on the first call and then reused; the chain has a single link, since
            // TimeFilterValidator gets no next validator.
            return _moduleValidators ?? (_moduleValidators = new TimeFilterValidator(null));
        }
    }

    /// <summary>
    /// Время фильтрации входа: целое число мс, не длиннее трёх цифр поля ввода.
    /// </summary>
    public sealed class TimeFilterValidator : BaseValidator<DeviceModuleModel>
    {
        private const int MinValue = 0;
        private const int MaxValue = 999;

        public TimeFilterValidator(BaseValidator<DeviceModuleModel> next)
            : base(next)
        {
            _request = new DeviceModuleRequest(DeviceModuleValidatingParameter.TimeFilter);
        }

        protected override bool IsValidValue(object newValue, DeviceModuleModel owner, Action<string> errorCallback)
        {
            int value;
            // NumberStyles.None accepts digits only, so a sign, spaces or separators fail the
            // parse and negatives never pass: "999" passes, "1000" and "-1" fail. A null value
            // becomes an empty string and fails too.
            bool result = int.TryParse(Convert.ToString(newValue, CultureInfo.CurrentCulture), NumberStyles.None, CultureInfo.CurrentCulture, out value)
                && value <= MaxValue;
            // Without a callback the failure is only returned.
            if (!result && errorCallback != null)
            {
                errorCallback(string.Format(Resources.RangeError, MinValue, MaxValue));
            }
            return result;
        }
    }
}
