using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2.Entities;

namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Сервис для поиска свойства раздела по атрибуту.
    /// </summary>
    public sealed class FindPropertySectionService
        : IFindPropertySectionService
    {
        /// <summary>
        /// Сервис для поиска узла по атрибуту.
        /// </summary>
        private readonly FindNodeByAttributeService _findNodeByAttributeService;

        /// <summary>
        /// Инициализирует экземпляр класса <see cref="FindPropertySectionService"/>.
        /// </summary>
        public FindPropertySectionService()
        {
            // The shared lookup throws on a miss instead of returning null.
            _findNodeByAttributeService = new FindNodeByAttributeService();
        }

        /// <summary>
        /// Выполняет поиск свойства раздела по атрибуту.
        /// </summary>
        /// <param name="openingAttribute">Атрибут открытия, по которому необходимо осуществить поиск свойства раздела.</param>
        /// <param name="propertyNodes">Перечисление разделов, в котором необходимо осуществить поиск.</param>
        /// <returns>Свойство раздела.</returns>
        public PropertySection FindByOpeningAttribute(string openingAttribute, IEnumerable<DescriptionItem> propertyNodes)
        {
            // Throws InvalidOperationException with the missing attribute in the message when no
            // section matches.
            var node = _findNodeByAttributeService.Find(
                propertyNodes,
                openingAttribute);
            return node == null ? null : new PropertySection(node);
        }
    }
}
