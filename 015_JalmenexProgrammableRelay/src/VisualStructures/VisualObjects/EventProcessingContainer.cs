using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.VisualStructures.VisualObjects.Constants;

namespace Jalmenex.ProgrammableRelay.VisualStructures.VisualObjects
{
    /// <summary>
    /// Контейнер для объектов обработки событий.
    /// </summary>
    internal class EventProcessingContainer : VisualBaseObject
    {
        /// <summary>
        /// Контейнер для объектов обработки событий.
        /// </summary>
        /// <param name="properties">Свойства контейнера.</param>
        public EventProcessingContainer(IEnumerable<VisualBaseProperty> properties)
            : base(VisualObjectId.EventProcessingContainer)
        {
            // 0x81 is used as the header as is, and the contents are wrapped in one more
            // decorator.
            _properties.Add(new MarkerDecoratorVisualObject(properties));
        }
    }
}
