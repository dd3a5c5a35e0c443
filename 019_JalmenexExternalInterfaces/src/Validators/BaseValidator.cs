using System;

namespace Jalmenex.ExternalInterfaces.Validators
{
    /// <summary>
    /// Базовый класс валидатора.
    /// </summary>
    /// <typeparam name="TOwner">Тип объекта с валидируемым свойством.</typeparam>
    public abstract class BaseValidator<TOwner>
    {
        #region members
        /// <summary>
        /// Следующий элемент цепочки.
        /// </summary>
        protected BaseValidator<TOwner> _next;
        /// <summary>
        /// Сполняемая проверка.
        /// </summary>
        protected IValidationRequest _request;

        /// <summary>
        /// Проверка значения на корректность.
        /// </summary>
        /// <param name="newValue">Проверяемое значение.</param>
        /// <param name="owner">Объект, свойство которого проверяется.</param>
        /// <param name="errorCallback">Метод, вызываемый при обнаружении ошибки проверки.</param>
        protected abstract Boolean IsValidValue(Object newValue, TOwner owner, Action<String> errorCallback);
        #endregion

        #region c`tor
        /// <summary>
        /// Создаёт новый валидатор.
        /// </summary>
        /// <param name="next">Следующий валидатор в цепочке.</param>
        protected BaseValidator(BaseValidator<TOwner> next)
        {
            _next = next;
        }
        #endregion

        #region funcs
        /// <summary>
        /// Проверить значение на корректность.
        /// </summary>
        /// <param name="newValue">Проверяемое значение.</param>
        /// <param name="owner">Объект, свойство которого проверяется.</param>
        /// <param name="request">Свойство проверки.</param>
        /// <param name="errorCallback">Метод, вызываемый при обнаружении ошибки проверки.</param>
        public Boolean IsValid(Object newValue, TOwner owner, IValidationRequest request, Action<String> errorCallback = null)
        {
            // Thrown when a derived class did not set _request in its constructor; the request
            // argument itself is not checked.
            if (_request == null) throw new ArgumentNullException("request");

            // Each link checks only when its own request matches; otherwise the value passes to
            // the next link.
            if (_request.Equals(request) && !IsValidValue(newValue, owner, errorCallback)) return false;

            // The chain stops at the first failure, so a later validator never reports for a value
            // an earlier one rejected.
            return _next == null || _next.IsValid(newValue, owner, request, errorCallback);
        }
        /// <summary>
        /// Добавить валидатор в цепочку.
        /// </summary>
        /// <param name="newValidator">Новый валидатор.</param>
        public void AddValidator(BaseValidator<TOwner> newValidator)
        {
            if (_next == null)
            {
                // Appends at the end of the chain, so validators run in the order they were added.
                _next = newValidator;
                return;
            }

            _next.AddValidator(newValidator);
        }
        #endregion
    }
}
