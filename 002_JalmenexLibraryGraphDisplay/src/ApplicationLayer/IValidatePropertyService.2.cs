using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    /// <summary>
    /// Интерфейс сервиса для валидации свойства элемента управления на принадлежность инварианту.
    /// </summary>
    /// <typeparam name="T">Тип значения свойства.</typeparam>
    public interface IValidatePropertyService<T>
    {
        /// <summary>
        /// Creation-time validation also receives the control id. Both methods hand back a
        /// corrected value through out.
        /// </summary>
        bool ValidateAtControlCreation(T newValue, Guid controlId, out T validValue);

        bool ValidateAtPropertyChanging(T newValue, out T validValue);
    }
}
