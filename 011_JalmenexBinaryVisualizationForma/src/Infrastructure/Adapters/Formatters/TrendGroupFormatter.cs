using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматный объект группы трендов
    /// </summary>
    internal sealed class TrendGroupFormatter:IObjectFormatter<ITrendGroup>
    {
        /// <summary>
        /// получатель id форматированных бинарных объектов
        /// </summary>
        private readonly IIdGenerator _generator;

        /// <summary>
        /// форматный объект тренда
        /// </summary>
        private readonly IObjectFormatter<ITrend> _trendFormatter;


        /// <summary>
        /// конструктор форматного объекта группы трендов
        /// </summary>
        /// <param name="generator">получатель id форматированных бинарных объектов</param>
        /// <param name="trendFormatter">форматный объект тренда</param>
        public TrendGroupFormatter(IIdGenerator generator, IObjectFormatter<ITrend> trendFormatter)
        {
            // Dependencies are stored without null checks.
            _generator = generator;
            _trendFormatter = trendFormatter;
        }

        /// <summary>
        /// конвертация группы трендов в бинарный формат .otp
        /// </summary>
        /// <param name="valueToFormat">конвертируемая группа трендов</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной группы трендов</returns>
        public FormatObject MakeFormattedObject(ITrendGroup valueToFormat)
        {
            // Only trends from GetNotEmptyTrends become children. Their ids are drawn before the
            // group's own id, and the group uses type code 248.
            return new FormatObject(valueToFormat.GetNotEmptyTrends().Select(_trendFormatter.MakeFormattedObject).ToList(), new List<FormatAttribute>(), VisualObjectTypeId.TrendGroup, _generator.GetNextId());
        }
    }
}
