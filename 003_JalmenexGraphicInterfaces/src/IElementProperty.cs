using System;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Свойство элемента.
    /// </summary>
    public interface IElementProperty
    {
        
        /// <summary>
        /// Значение.
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Имя свойства.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Идентификатор.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Отображаемое имя.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Тип переменной.
        /// </summary>
        VariableType TypeProperty { get; }
    }
}
