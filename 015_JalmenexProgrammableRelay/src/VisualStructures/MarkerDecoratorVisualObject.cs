using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Визуальный объект- ограничитель списка объектов.
    /// </summary>
    public sealed class MarkerDecoratorVisualObject : VisualBaseObject
    {
        /// <summary>
        /// 0x03 is used without a shift.
        /// </summary>
        private const int MarkerDecoratorInstruction = 0x03; // = 0x03 -> 3 : тип экземпляра декоратора

        /// <summary>
        /// Конструктор визуального объект-контейнера.
        /// </summary>
        /// <param name="properties">Перечень объектов.</param>
        public MarkerDecoratorVisualObject(IEnumerable<VisualBaseProperty> properties)
            : base(MarkerDecoratorInstruction)
        {
            // Decorator contents are bracketed by its own header and end marker.
            _properties.AddRange(properties);
        }
    }
}
