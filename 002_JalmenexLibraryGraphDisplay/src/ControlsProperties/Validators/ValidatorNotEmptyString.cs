/*
 * Throws an ArgumentException for null, non-string, empty or whitespace-only values, with one
 * message for all of them.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор обеспечивает проверку допустимых значений непустой строки
    /// </summary>
    [Serializable]
    internal sealed class ValidatorNotEmptyString : BasePropertyValidator
    {
        public ValidatorNotEmptyString(BasePropertyValidator? next = null) 
            : base (next)
        {
        }

        /// <summary>
        /// Определяет пустая ли строка
        /// </summary>
        protected override void CheckValue(ref object newValue, IControl parent)
        {
            // A non-string value such as a number fails here just like null, before the whitespace
            // check.
            var values = newValue as string ?? throw new ArgumentException(Properties.Resources.ErrorValueShouldNotBeEmpty);
            // IsNullOrWhiteSpace also treats tabs and line breaks as whitespace, so a string of
            // only those is rejected.
            if (string.IsNullOrWhiteSpace(values))
            {
                throw new ArgumentException(Properties.Resources.ErrorValueShouldNotBeEmpty);
            }
        }
    }
}
