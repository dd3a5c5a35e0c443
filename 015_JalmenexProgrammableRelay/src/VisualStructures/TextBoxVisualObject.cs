using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Визуальный объект текстового поля.
    /// </summary>
    public sealed class TextBoxVisualObject : CanvasBaseObject
    {
        /// <summary>
        /// Визуальный объект текстового поля.
        /// </summary>
        /// <param name="id">Идентификатор статической или динамической текстовой строки.</param>
        /// <param name="properties">Свойства элемента холста.</param>
        public TextBoxVisualObject(int id, IEnumerable<VisualBaseProperty> properties)
            : base(id, properties)
        {
        }
    }
}
