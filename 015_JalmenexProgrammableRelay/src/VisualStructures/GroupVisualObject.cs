using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Грфический объект-контейнер для визуальных объектов.
    /// </summary>
    public sealed class GroupVisualObject : CanvasBaseObject
    {
        /// <summary>
        /// 32 shifted left by two gives 0x80.
        /// </summary>
        private const int GroupInstruction = 32 << VisualBaseObject.ShortOffsetSize; // = 0x80 -> 32 : тип экземпляра группы

        /// <summary>
        /// Конструктор визуального объекта группы.
        /// </summary>
        public GroupVisualObject(IEnumerable<VisualBaseProperty> properties)
            : base(GroupInstruction, properties)
        {
        }
    }
}
