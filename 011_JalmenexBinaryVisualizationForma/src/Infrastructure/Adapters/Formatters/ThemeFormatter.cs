using System;
using System.Collections.Generic;
using System.Windows.Media;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.BinaryVisualizationFormat.Domain.Constants;
using Jalmenex.GraphicInterfaces;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters.Formatters
{
    /// <summary>
    /// форматтер для темы
    /// </summary>
    internal class ThemeFormatter:IObjectFormatter<IReadOnlyTheme>
    {
        /// <summary>
        /// тип байтового атрибута
        /// </summary>
        private static readonly byte ConstAttributeByte = AttributeFormatter.ConstantByteType;

        /// <summary>
        /// тип атрибута цвета
        /// </summary>
        private static readonly byte ConstAttributeColor = AttributeFormatter.ConstantColorType;
        
        /// <summary>
        /// конвертеры типов
        /// </summary>
        private readonly Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>>
            _valueSerializers;

        /// <summary>
        /// менеджер видимых бинарных объектов
        /// </summary>
        private readonly ICommonVisualizationEntitiesManager _entitiesManager;

        /// <summary>
        /// конструктор форматтера темы
        /// </summary>
        /// <param name="valueSerializers">конвертеры типов</param>
        /// <param name="entitiesManager">менеджер видимых бинарных объектов</param>
        public ThemeFormatter(Dictionary<Type, Func<object, ICommonVisualizationEntitiesManager, byte[]>> valueSerializers, ICommonVisualizationEntitiesManager entitiesManager)
        {
            // The serializers and the manager are required. Both are passed to each serializer
            // call.
            _valueSerializers = valueSerializers ?? throw new ArgumentNullException(nameof(valueSerializers));
            _entitiesManager = entitiesManager ?? throw new ArgumentNullException(nameof(entitiesManager));
        }

        /// <summary>
        /// конвертация темы в бинарный формат .otp
        /// </summary>
        /// <param name="valueToFormat">конвертируемая тема</param>
        /// <returns>объект FormatObject, представляющий бинарный формат .otp для конвертированной темы</returns>
        public FormatObject MakeFormattedObject(IReadOnlyTheme valueToFormat)
        {
            // Attributes 20 and 21 use the byte and colour converters respectively. Both types
            // must be present in the serializer table, or the indexer throws KeyNotFoundException.
            List<FormatAttribute> attributes = new List<FormatAttribute>()
            {
                //толщина бордюра в выбранном состоянии
                new FormatAttribute(ThemeAttributeId.ControlSelectedBorderWidth, ConstAttributeByte, _valueSerializers[typeof(byte)](valueToFormat.ControlSelectedBorderWidth, _entitiesManager)),
                //цвет бордюра в выбранном состоянии
                new FormatAttribute(ThemeAttributeId.ControlSelectedBorderColor, ConstAttributeColor, _valueSerializers[typeof(Color)](valueToFormat.ControlSelectedBorderColor, _entitiesManager))
            };

            // A theme uses type code 255. Its id comes from the manager for the theme's Id, so it
            // does not consume a generator id.
            return new FormatObject(new List<FormatObject>(), attributes, VisualObjectTypeId.Theme, _entitiesManager.GetThemeId(valueToFormat.Id));
        }
    }
}
