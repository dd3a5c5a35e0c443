using System;
using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Выбор переменных.
    /// </summary>
    public interface IVariableSelector
    {
        
        /// <summary>
        /// Выбирает переменную.
        /// </summary>
        /// <param name="allowedTypes">Допустимые типы переменных.</param>
        /// <param name="current">Выбранная переменная.</param>
        /// <returns>Выбранная переменная.</returns>
        IVariable SelectVariable(IEnumerable<VariableType> allowedTypes, IVariable current = null);
        
        /// <summary>
        /// Выбирает переменные.
        /// </summary>
        /// <param name="allowedTypes">Допустимые типы переменных.</param>
        /// <param name="current">Выбранная переменная.</param>
        /// <returns>Выбранные переменные.</returns>
        IEnumerable<IVariable> SelectVariables(IEnumerable<VariableType> allowedTypes, IVariable current = null);

        /// <summary>
        /// Получает переменную по идентификатору.
        /// </summary>
        /// <param name="variableId">Идентификатор переменной.</param>
        /// <returns>Переменная.</returns>
        IVariable GetVariableById(Guid variableId);
    }
}
