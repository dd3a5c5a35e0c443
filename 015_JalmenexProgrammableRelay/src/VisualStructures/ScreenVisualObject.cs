using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.VisualStructures.VisualObjects;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Экран на графическом дисплее.
    /// </summary>
    public sealed class ScreenVisualObject : VisualBaseObject
    {
        private const int ScreenInstruction = 8 << VisualBaseObject.ShortOffsetSize; // = 0x20 -> 8 : тип экземпляра экрана на графическом дисплее

        /// <summary>
        /// Конструктор визуального объекта-экрана для графического дисплея.
        /// </summary>
        /// <param name="transitionList">Перечень экранов для перехода из данного экрана.</param>
        /// <param name="elementList">Перечень визуальных элементов на экране.</param>
        /// <param name="shouldHideEmptyRows">Нужно ли пропускать пустые строки при обработке событий.</param>
        /// <param name="enabledVariable">Переменная, отвечающая за то, виден экран или нет.</param>
        public ScreenVisualObject(
            IEnumerable<VisualBaseProperty> transitionList,
            ICollection<VisualBaseProperty> elementList,
            bool shouldHideEmptyRows,
            VisualBaseProperty enabledVariable = null)
            : base(ScreenInstruction)
        {
            // The enable property, when given, always comes first, before the transitions.
            if (enabledVariable != null)
            {
                _properties.Add(enabledVariable);
            }

            _properties.AddRange(transitionList);

            // With no elements, no decorator is added at all, so no empty block is written.
            if (elementList.Count > 0)
            {
                // When empty rows are hidden, the elements are wrapped in one extra container
                // nested inside the decorator.
                var content = !shouldHideEmptyRows
                    ? elementList
                    : new[] { new EventProcessingContainer(elementList) };

                _properties.Add(new MarkerDecoratorVisualObject(content));
            }
        }
    }
}
