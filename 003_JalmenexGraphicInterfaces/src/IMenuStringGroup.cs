using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Группа свойств с заранее определённым количеством элементов.
    /// Количество заранее определено => массив фиксированной длины.
    /// </summary>
    public interface IMenuStringGroup : IGroupValue
    {

        /// <summary>
        /// Элементы MenuString.
        /// </summary>
        IEnumerable<IMenuElement> MenuElements { get; }
    }
}
