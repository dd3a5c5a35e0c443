namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Результат проверки значения.
    /// </summary>
    public class ValidationResult
    {
        #region field
        /// <summary>
        /// Immutable except CorrectValue, which callers may set afterwards.
        /// </summary>
        private readonly bool _result;
        private readonly string _message;
        private object _correctValue;
        #endregion

        #region properties
        /// <summary>
        /// Успешная проверка.
        /// </summary>
        public static ValidationResult SuccessResult { get { return _successResult; } }
        /// <summary>
        /// Результат проверки.
        /// </summary>
        public bool Success { get { return _result; } }
        public bool IsSuccessful => _result;
        /// <summary>
        /// Текст ошибки.
        /// </summary>
        public string Message { get { return _message; } }
        /// <summary>
        /// Подходящее значение.
        /// </summary>
        public object CorrectValue { get { return _correctValue; } set { _correctValue = value; } }
        #endregion

        #region c`tor
        /// <summary>
        /// Создаёт результат проверки.
        /// </summary>
        /// <param name="result">Результат проверки.</param>
        /// <param name="message">Текст ошибки.</param>
        public ValidationResult(bool result, string message = null)
        {
            _result = result;
            _message = message;
        }
        #endregion

        #region private fields
        /// <summary>
        /// Shared instance; setting CorrectValue on it affects every user of SuccessResult.
        /// </summary>
        private static readonly ValidationResult _successResult = new ValidationResult(true);
        #endregion
    }
}
