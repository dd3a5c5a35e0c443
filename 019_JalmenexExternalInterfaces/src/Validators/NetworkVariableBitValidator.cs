using System;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Валидатор бита сетевой переменной.
    /// </summary>
    public sealed class NetworkVariableBitValidator : BaseValidator<IRs485VariableInfo>
    {
        #region consts
        /// <summary>
        /// Минимальный адрес бита.
        /// </summary>
        public const UInt32 BitMinValue = 0;
        /// <summary>
        /// Максимальный адрес бита.
        /// </summary>
        public const UInt32 BitMaxValue = 15;
        #endregion

        #region constructor
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        public NetworkVariableBitValidator(BaseValidator<IRs485VariableInfo> next = null) : base(next)
        {
            _request = new Rs485Request(Rs485ValidatingParameter.Bit);
        }
        #endregion

        protected override Boolean IsValidValue(Object newValue, IRs485VariableInfo owner, Action<String> errorCallback)
        {
            UInt32 newBit;
            // Пытаемся преобразовать введённое значение в UINT32, если это у нас не получается, значит ошибка
            if (!UInt32.TryParse(newValue.ToString(), out newBit))
            {
                if (errorCallback != null)
                {
                    errorCallback(String.Format(Resources.RangeError, BitMinValue, BitMaxValue));
                }
                return false;
            }

            var result = newBit >= BitMinValue && newBit <= BitMaxValue;

            if (!result && errorCallback != null)
            {
                errorCallback(String.Format(Resources.RangeError, BitMinValue, BitMaxValue));
            }

            return result;
        }

    }
}
