using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Объект для отрисовки метки.
    /// </summary>
    public sealed class LabelVisualObject : CanvasBaseObject
    {
        /// <summary>
        /// This uses the four bit shift, so 3 becomes 0x30, unlike the other object types.
        /// </summary>
        private const int LabelInstruction = 3 << VisualBaseObject.LongOffsetSize; // = 0x0030 -> 3 : тип экземпляра метки

        /// <summary>
        /// Конструктор визуального объекта метки. 
        /// </summary>
        public LabelVisualObject(IEnumerable<VisualBaseProperty> properties)
            : base(LabelInstruction, properties)
        {
        }
    }
}
