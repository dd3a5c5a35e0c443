using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Визуальный объект списка.
    /// </summary>
    public sealed class ComboBoxVisualObject : CanvasBaseObject
    {
        /// <summary>
        /// 16 shifted left by two gives 0x40; the low two bits are left free for the length code.
        /// </summary>
        private const int ComboBoxInstruction = 16 << VisualBaseObject.ShortOffsetSize; // = 0x40 -> 16 : тип экземпляра комбобокса

        /// <summary>
        /// Конструктор визуального объекта списка.
        /// </summary>
        public ComboBoxVisualObject(IEnumerable<VisualBaseProperty> properties)
            : base(ComboBoxInstruction, properties)
        {
        }
    }
}
