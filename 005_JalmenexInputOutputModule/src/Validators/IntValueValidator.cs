using System;
using static System.Globalization.NumberStyles;
using static System.Globalization.CultureInfo;
using Jalmenex.InputOutputModule.Properties;

namespace Jalmenex.InputOutputModule.Validators
{
    /// <summary>
    /// Валидирует целочисленное значение между min и max
    /// </summary>
    internal sealed class IntValueValidator
    {
        /// <summary>
        /// Проверяет значение на целочисленность и выставленность в нужном диапазоне чисел
        /// </summary>
        /// <param name="newValue">Проверяемое значение</param>
        /// <param name="min">Минимальное значение</param>
        /// <param name="max">Максимальное значение</param>
        /// <exception cref="FormatException">Проверяемое значение не является целочисленным</exception>
        /// <exception cref="OverflowException">Проверяемое значение вне заданного диапазона</exception>
        internal static void Check(object newValue, int min, int max)
        {
            // Convert.ToInt32 throws FormatException for non-numeric text and OverflowException
            // for values outside Int32. Only the format error is rewritten here, so an Int32
            // overflow reaches the caller with the runtime's own message.
            try
            {
                // Convert.ToInt32 rounds a double or float to the nearest even integer, so 2.5
                // passes as 2 and 3.5 as 4. A null input converts to 0 and is then checked against
                // the range.
                CheckByOverflow(Convert.ToInt32(newValue), min, max);
            }
            catch (FormatException)
            {
                // The message is replaced with the allowed range text so the user sees which
                // values are expected, for example "0 до 255".
                throw new FormatException(string.Format(Resources.String27, min, max));
            }
        }

        /// <summary>
        /// Проверяет и возвращает результат
        /// </summary>
        /// <param name="newValue">Проверяемое значение</param>
        /// <returns>Результат</returns>
        /// <param name="min">Минимальное значение</param>
        /// <param name="max">Максимальное значение</param>
        /// <exception cref="FormatException">Проверяемое значение не является целочисленным</exception>
        /// <exception cref="OverflowException">Проверяемое значение вне заданного диапазона</exception>
        internal static int CheckAndReturnResult(object newValue, int min, int max)
        {
            try
            {
                // The value is converted once and reused, so the value checked is the same one
                // that is returned.
                int result = Convert.ToInt32(newValue);
                CheckByOverflow(result, min, max);
                return result;
            }
            catch (FormatException)
            {
                throw new FormatException(string.Format(Resources.String27, min, max));
            }
        }

        private static void CheckByOverflow(int value, int min, int max)
        {
            // Both bounds are inclusive: with min 0 and max 3, the values 0 and 3 pass and 4
            // fails.
            if (value < min || value > max)
                throw new OverflowException(Resources.String26 + "<br/><br/>" +
                string.Format(Resources.String27, min, max));
        }
    }
}
