using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    /// <summary>
    /// Данные, необходимые для инициализации прямоугольного украшения.
    /// </summary>
    public class AdornerRectangleData
    {
        /// <summary>
        /// Ширина украшения.
        /// </summary>
        /// <value>Ширина прямоугольного украшения.</value>
        public double Width { get; init; }

        /// <summary>
        /// Высота украшения.
        /// </summary>
        /// <value>Высота прямоугольного украшения.</value>
        public double Height { get; init; }

        /// <summary>
        /// Угол отображения украшения в градусах.
        /// </summary>
        /// <value>Значение угла в градусах.</value>
        public double Angle { get; init; }

        /// <summary>
        /// Точка, соответствующая центру прямоугольника.
        /// Относительно этой точки поворачивается прямоугольник.
        /// </summary>
        /// <value>Точка, соответствующая центру прямоугольника.</value>
        public Point Center { get; init; }

        /// <summary>
        /// Создает объект <see cref="AdornerRectangleData"/>.
        /// </summary>
        /// <param name="width">Ширина украшения.</param>
        /// <param name="height">Высота украшения.</param>
        /// <param name="angle">Угол отображения украшения в градусах.</param>
        /// <param name="center">Точка, соответствующая центру украшения.</param>
        public AdornerRectangleData(double width, double height, double angle, Point center)
        {
            // Values are stored without checks, so zero or negative sizes and any angle are
            // accepted. Angle stays in degrees, and the rotation pivots on Center.
            Width = width;
            Height = height;
            Angle = angle;
            Center = center;
        }
    }
}
