using System;
using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Свойство, связанное с переменной (свойства с переменными).
    /// </summary>
    public interface IVariableProperty : IElementProperty
    {

        /// <summary>
        /// Идентификаторы переменных.
        /// </summary>
        IEnumerable<Guid> VariablesIds { get; }

        /// <summary>
        /// Выбирает не пустые переменные.
        /// </summary>
        /// <returns>Связанные переменные.</returns>
        IEnumerable<IVariable> SelectNotEmptyVariables();

        /// <summary>
        /// Удаляет переменную по идентификатору.
        /// </summary>
        /// <param name="variableId">Идентификатор переменной.</param>
        void RemoveVariableById(Guid variableId);

        /// <summary>
        /// Получает список переменных идентификаторов переменных из старого значения.
        /// </summary>
        /// <param name="oldValue">Значение.</param>
        /// <returns>Переменные идентификаторы переменных.</returns>
        IEnumerable<Guid> GetVariableIdsFromOldValue(object oldValue);

        /// <summary>
        /// Установливает является ли переменная двунаправленной.
        /// </summary>
        bool IsReadWriteBinding { get; }

        /// <summary>
        /// Устанавливает, является ли переменная только для чтения относительно родительского контрола.
        /// </summary>
        /// <param name="control">Родительский контрол.</param>
        /// <returns>Является ли переменная только для чтения.</returns>
        bool IsVariableReadOnly(IControl control);
    }
}
