/*
 * Turns one trend into a childless FormatObject of the Trend type. Line color and thickness are
 * always written as constant attributes through the shared type converters. The tracked variable
 * and the visibility variable are written as variable-reference attributes, and only when they are
 * not empty. Those two are serialized with the entities manager, while the constant values are
 * serialized with a null manager.
 */
using System;
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматный объект тренда
    /// </summary>
    internal sealed class TrendFormatter:IObjectFormatter<ITrend>
    {
        /// <summary>
        /// получатель id форматированных бинарных объектов
        /// </summary>
        private readonly IIdGenerator _generator;

        /// <summary>
        /// конвертеры типов
        /// </summary>
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>>
            _typeConverters;

        /// <summary>
        /// менеджер видимых бинарных объектов
        /// </summary>
        private readonly ICommonVisualizationEntitiesManager _manager;


        /// <summary>
        /// конструктор форматного объекта тренда
        /// </summary>
        /// <param name="generator">получатель id форматированных бинарных объектов</param>
        /// <param name="typeConverters">конвертеры типов</param>
        /// <param name="manager">менеджер видимых бинарных объектов</param>
        public TrendFormatter(IIdGenerator generator,
            Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> typeConverters,
            ICommonVisualizationEntitiesManager manager)
        {
            _generator = generator;
            _typeConverters = typeConverters;
            _manager = manager;
        }

        /// <summary>
        /// конвертация тренда в бинарный формат .otp
        /// </summary>
        /// <param name="valueToFormat">конвертируемый тренд</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированного тренда</returns>
        public FormatObject MakeFormattedObject(ITrend valueToFormat)
        {
            // Color goes through the uint converter. The dictionary must hold entries for uint,
            // byte and IVariable, or the indexer throws KeyNotFoundException.
            var color = new FormatAttribute(TrendAttributeId.LineColor,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(uint))),
                _typeConverters[typeof(uint)].Invoke(valueToFormat.Color, null));

            // Thickness is written as a single byte through the byte converter, again without the
            // manager.
            var thickness = new FormatAttribute(TrendAttributeId.LineThickness,
                AttributeFormatter.ValueTypeAndAttributeToSingleByte(
                    AttributeFormatter.ConstantValueAttributeType,
                    AttributeFormatter.GetValueTypeBinary(typeof(byte))),
                _typeConverters[typeof(byte)].Invoke(valueToFormat.Thickness, null));

            // Only variable references pass _manager to the IVariable converter. An empty variable
            // yields null here instead of an attribute.
            var valueToTrack = !valueToFormat.Variable.IsEmpty ? new FormatAttribute(TrendAttributeId.Variable,
                AttributeFormatter.VariableReferenceType,
                _typeConverters[typeof(IVariable)].Invoke(valueToFormat.Variable, _manager)) : null;

            var visibilityVariable = !valueToFormat.VisibilityVariable.IsEmpty ? new FormatAttribute(TrendAttributeId.VisibilityVariable,
                AttributeFormatter.VariableReferenceType,
                _typeConverters[typeof(IVariable)].Invoke(valueToFormat.VisibilityVariable, _manager)) : null;

            // Attributes keep a fixed order: color, thickness, then the tracked variable, then the
            // visibility variable. A trend whose two variables are both empty ends up with exactly
            // two attributes.
            List<FormatAttribute> attributes = new List<FormatAttribute> {color, thickness};

            if (valueToTrack!=null)attributes.Add(valueToTrack);
            if (visibilityVariable != null) attributes.Add(visibilityVariable);

            // A trend has no child objects. Each call takes one fresh instance id from the
            // generator, so ids advance per formatted trend.
            return new FormatObject(new List<FormatObject>(), attributes, VisualObjectTypeId.Trend, _generator.GetNextId());
        }
    }
}
