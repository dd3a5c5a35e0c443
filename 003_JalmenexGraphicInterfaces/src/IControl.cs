using System;
using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Контрол.
    /// </summary>
    public interface IControl
    {

        /// <summary>
        /// Идентификатор.
        /// Для интерактивных элементов идентификатор генерится на клиенте.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Свойства элемента.
        /// </summary>
        IEnumerable<IElementProperty> Properties { get; }

        /// <summary>
        /// Заголовок элемента.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Получает имя контрола для отображения в дереве.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Устанавливает, связывается ли элемент с переменными только для записи.
        /// </summary>
        bool IsSetsVariableBindingToReadonly { get; }

        /// <summary>
        /// Верифицирует значение.
        /// </summary>
        /// <param name="value">Проверяемое значение.</param>
        /// <param name="validator">Валидатор.</param>
        void VerifyValue(ref object value, IPropertyValidator validator);
    }
}
