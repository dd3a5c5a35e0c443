using System;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Переменная.
    /// </summary>
    public interface IVariable
    {
        
        /// <summary>
        /// Идентификатор.
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Имя.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Пустая ли переменная.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Тип переменной.
        /// </summary>
        VariableType Type { get; }
    }
}
