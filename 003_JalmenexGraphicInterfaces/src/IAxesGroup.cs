using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Группа настроек осей Y графиков.
    /// </summary>
    public interface IAxesGroup : IGroupValue
    {

        /// <summary>
        /// Получает оси.
        /// </summary>
        /// <returns></returns>
        IEnumerable<IAxis> GetAxes();
    }
}
