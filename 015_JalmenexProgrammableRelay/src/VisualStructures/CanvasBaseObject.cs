using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Базовый визуальный компонент на холсте.
    /// </summary>
    public abstract class CanvasBaseObject : VisualBaseObject
    {
        /// <summary>
        /// Базовый конструктор визуального отображения компонента холста.
        /// </summary>
        /// <param name="id">Тип компонента.</param>
        /// <param name="properties">Свойства компонента.</param>
        protected CanvasBaseObject(int id, IEnumerable<VisualBaseProperty> properties)
            : base(id)
        {
            // Properties are written in the order they are given, between the object header and
            // its end marker.
            _properties.AddRange(properties);
        }
    }
}
