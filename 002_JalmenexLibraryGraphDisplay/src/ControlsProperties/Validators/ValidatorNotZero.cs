using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор обеспечивает проверку допустимых значений числовых значений графического элемента управления
    /// </summary>
    [Serializable]
    internal sealed class ValidatorNotZero : BasePropertyValidator
    {
        public ValidatorNotZero(BasePropertyValidator? next = null) 
            : base(next)
        {
        }
        /// <summary>
        /// Определяет, равно ли значение нулю
        /// </summary>
        protected override void CheckValue(ref object newValue, IControl parent)
        {
            // Null passes; a zero value throws an ArgumentException with no message.
            if (newValue != null && Convert.ToUInt32(newValue) == 0)
            {
                throw (new ArgumentException());
            }
        }
    }
}
