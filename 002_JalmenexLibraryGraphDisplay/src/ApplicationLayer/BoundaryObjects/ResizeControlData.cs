using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    /// <summary>
    /// Данные, необходимые для изменения размеров элемента управления.
    /// </summary>
    public class ResizeControlData
    {
        /// <summary>
        /// Новая позиция левого верхнего угла элемента управления.
        /// </summary>
        /// <value>Новая позиция левого верхнего угла элемента управления.</value>
        public Point NewStartPosition { get; }

        /// <summary>
        /// Новая позиция правого нижнего угла элемента управления.
        /// </summary>
        /// <value>Новая позиция правого нижнего угла элемента управления.</value>
        public Point NewEndPosition { get; }

        /// <summary>
        /// Позиция соответствующего элемента.
        /// В зависимости от соответствующего элемента,
        /// координаты который обновлены в <see cref="NewStartPosition"/> или <see cref="NewEndPosition"/>.
        /// </summary>
        /// <value>Относительная точка размера элемента управления.</value>
        public Point RelativePoint { get; }

        /// <summary>
        /// Создает объект <see cref="ResizeControlData"/>.
        /// </summary>
        /// <param name="newStartPosition">Новая позиция левого верхнего угла элемента управления.</param>
        /// <param name="newEndPosition">Новая позиция правого нижнего угла элемента управления.</param>
        /// <param name="relativePoint">Относительная точка размера элемента управления.</param>
        public ResizeControlData(Point newStartPosition, Point newEndPosition, Point relativePoint)
        {
            // All three points are kept exactly as passed. Nothing checks that NewStartPosition
            // lies above and to the left of NewEndPosition, so sizes computed as end minus start
            // can come out negative.
            NewStartPosition = newStartPosition;
            NewEndPosition = newEndPosition;
            RelativePoint = relativePoint;
        }
    }
}
