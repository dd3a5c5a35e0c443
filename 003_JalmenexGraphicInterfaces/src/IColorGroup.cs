using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Группа динамических цветов.
    /// </summary>
    public interface IColorGroup : IGroupValue
    {

        /// <summary>
        /// Цвета группы.
        /// </summary>
        IEnumerable<IDynamicColor> Colors { get; }
    }
}
