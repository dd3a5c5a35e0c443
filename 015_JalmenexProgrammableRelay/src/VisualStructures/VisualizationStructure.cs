using Jalmenex.ProgrammableRelay.VisualStructures.VisualObjects;
using Jalmenex.ProgrammableRelay.VisualStructures.VisualObjects.Constants;
using System;
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Visual base for visualizer program.
    /// </summary>
    public sealed class VisualizationStructure : VisualBaseObject
    {
        private readonly int _typeDisplay;

        /// <summary>
        /// Конструктор создания секции визуализатора.
        /// </summary>
        /// <param name="screenList">Оформление экранов (экраны слотов для МВ210).</param>
        /// <param name="display">Дисплей, для которого производим сборку.</param>
        /// <param name="activeScreen">Экран по умолчанию.</param>
        public VisualizationStructure(
            IEnumerable<VisualBaseProperty> screenList,
            BaseDisplayDescriptor display,
            VisualBaseProperty activeScreen = null)
        : base(VisualObjectId.VisualizationRoot)
        {
            if (display == null)
            {
                throw new ArgumentNullException(nameof(display));
            }

            _typeDisplay = display.TypeDisplay;

            // The active screen, when given, is written before the screen list.
            if (activeScreen != null)
            {
                _properties.Add(activeScreen);
            }

            _properties.AddRange(screenList);
        }

        /// <summary>
        /// Получает ID типа визуализации для визуализатора.
        /// </summary>
        /// <returns>ID типа визуализации для визуализатора.</returns>
        protected override object GetHeader()
        {
            return _id | _typeDisplay;
        }
    }
}
