using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматный объект для коллекции групп трендов
    /// </summary>
    internal class TrendCollectionFormatter:IObjectFormatter<IEnumerable<IUserGraphicScreen>>
    {
        /// <summary>
        /// форматный объект для группы тренда
        /// </summary>
        private readonly IObjectFormatter<ITrendGroup> _trendGroupFormatter;

        /// <summary>
        /// менеджер бинарных объектов
        /// </summary>
        private readonly ICommonVisualizationEntitiesManager _manager;

        /// <summary>
        /// получатель id форматированных бинарных объектов
        /// </summary>
        private readonly IIdGenerator _generator;


        /// <summary>
        /// конструктор форматного объекта для коллекции групп трендов
        /// </summary>
        /// <param name="trendGroupFormatter">форматный объект для группы тренда</param>
        /// <param name="manager">менеджер бинарных объектов</param>
        /// <param name="generator">получатель id форматированных бинарных объектов</param>
        public TrendCollectionFormatter(IObjectFormatter<ITrendGroup> trendGroupFormatter, ICommonVisualizationEntitiesManager manager, IIdGenerator generator)
        {
            // Dependencies are stored without null checks.
            _trendGroupFormatter = trendGroupFormatter;
            _manager = manager;
            _generator = generator;
        }

        /// <summary>
        /// конвертирует коллекцию групп трендов в бинарный формат .otp
        /// </summary>
        /// <param name="screens">конвертируемая коллекция групп трендов</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной коллекции групп трендов</returns>
        public FormatObject MakeFormattedObject(IEnumerable<IUserGraphicScreen> screens)
        {
            List<FormatObject> children = new List<FormatObject>();
            // Trend groups are gathered from every control property on every screen. They are kept
            // in screen, control and property order.
            List<ITrendGroup> trendGroups = screens.SelectMany(screen => screen.ControlElements)
                .SelectMany(control => control.Properties).Select(property => property.Value).OfType<ITrendGroup>().ToList();
            // Groups are formatted and registered before the collection's own id is drawn.
            FormatTrendGroups();
            // A trend group collection uses type code 249.
            return new FormatObject(children, new List<FormatAttribute>(), VisualObjectTypeId.TrendCollection, _generator.GetNextId());

            void FormatTrendGroups()
            {
                foreach (var trendGroup in trendGroups)
                {
                    FormatObject formatObject = _trendGroupFormatter.MakeFormattedObject(trendGroup);
                    // Each group is registered with the manager under the instance id it was just
                    // given.
                    _manager.AddVisualizationObjectsGroupWithId(trendGroup, formatObject.InstanceId);
                    children.Add(formatObject);
                }
            }
        }
    }
}
