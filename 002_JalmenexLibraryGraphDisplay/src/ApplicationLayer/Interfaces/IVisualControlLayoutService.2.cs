using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    /// <summary>
    /// Выравнивает и масштабирует визуальные элементы управления.
    /// </summary>
    internal interface IVisualControlLayoutService
    {
        /// <summary>
        /// Определяет поля прилегания граничных линий указанного объекта к экрану.
        /// </summary>
        /// <param name="control">Визуальный элемент управления.</param>
        ControlBoundsData GetBounds(VisualControlModel control);

        /// <summary>
        /// Смещает на указанные значения координаты элемента управления.
        /// </summary>
        /// <param name="control">Визуальный элемент управления.</param>
        /// <param name="shiftX">Значение смещения по оси x.</param>
        /// <param name="shiftY">Значение смещения по оси y.</param>
        void Align(VisualControlModel control, double shiftX, double shiftY);

        /// <summary>
        /// Изменяет координаты и размеры элемента управления относительно указанной точки
        /// в соответствии с заданными коэффициентами.
        /// </summary>
        /// <param name="control">Визуальный элемент управления.</param>
        /// <param name="originX">Координата x точки.</param>
        /// <param name="originY">Координата y точки.</param>
        /// <param name="coordinateScale">Коэффициент изменения координат.</param>
        /// <param name="sizeScale">Коэффициент изменения размеров.</param>
        void Scale(VisualControlModel control,
                   double originX,
                   double originY,
                   double coordinateScale,
                   double sizeScale);
    }
}
