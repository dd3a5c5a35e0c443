using System.Collections.Generic;
using System.Linq;
using Jalmenex.DeviceContainersVer2.Properties;

namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Выполняет поиск узла описания по заданному атрибуту открытия.
    /// </summary>
    internal sealed class FindNodeByAttributeService
    {
        /// <summary>
        /// Выполняет поиск узла описания по заданному атрибуту открытия.
        /// </summary>
        /// <param name="items">Список узлов описания, в котором необходимо произвести поиск.</param>
        /// <param name="openingAttribute">Атрибут открытия.</param>
        /// <returns>Найденный узел описания.</returns>
        internal DescriptionItem Find(IEnumerable<DescriptionItem> items, string openingAttribute) =>
            items.FirstOrDefault(item => string.Equals(item.OpeningAttributes, openingAttribute, System.StringComparison.InvariantCulture))
            ?? throw new System.InvalidOperationException(string.Format(Resources.NodeNotFound, openingAttribute));
    }
}
