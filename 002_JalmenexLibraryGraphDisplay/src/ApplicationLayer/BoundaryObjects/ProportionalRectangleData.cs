namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    /// <summary>
    /// Небольшой класс для управления пропорциональными размерами на <see cref="AdornerRotatedRectangleBase"/>.
    /// </summary>
    internal sealed class ProportionalRectangleData
    {
        /// <summary>
        /// Возвращает значение, соответствующее наибольшему размеру прямоугольного объекта по ширине.
        /// </summary>
        public uint MaxWidth { get; }

        /// <summary>
        /// Возвращает значение, соответствующее наибольшему размеру прямоугольного объекта по высоте.
        /// </summary>
        public uint MaxHeight { get; }

        /// <summary>
        /// Возвращает значение, соответствующее наименьшему размеру прямоугольного объекта по ширине.
        /// </summary>
        public double MinWidth { get; }

        /// <summary>
        /// Возвращает значение, соответствующее наименьшему размеру прямоугольного объекта по высоте.
        /// </summary>
        public double MinHeight { get; }

        /// <summary>
        /// Возвращает значение, соответствующее коэффициенту пропорции от ширины к высоте.
        /// </summary>
        public double WidthToHeightRatio { get; }

        /// <summary>
        /// Конструктор класса, в котором определяется минимальный размер по третьему значению.
        /// Если <paramref name="maxWidth"/> > <paramref name="maxHeight"/>, то:
        /// <para><see cref="MinHeight"/> = <paramref name="minHeight"/>.</para>
        /// <para><see cref="MinWidth"/> = <paramref name="minHeight"/> * <paramref name="widthToHeightRatio"/>.</para>
        /// Иначе:
        /// <para><see cref="MinHeight"/> = <paramref name="minWidth"/> / <paramref name="widthToHeightRatio"/>.</para>
        /// <para><see cref="MinWidth"/> = <paramref name="minWidth"/>.</para>
        /// </summary>
        /// <param name="maxWidth">Наибольший размер прямоугольника по ширине.</param>
        /// <param name="maxHeight">Наибольший размер прямоугольника по высоте.</param>
        /// <param name="minWidth">Наименьший размер прямоугольника по ширине.</param>
        /// <param name="minHeight">Наименьший размер прямоугольника по высоте.</param>
        /// <param name="widthToHeightRatio">Коэффициент пропорции от ширины к высоте.</param>
        public ProportionalRectangleData(uint maxWidth, uint maxHeight, double minWidth, double minHeight,
            double widthToHeightRatio)
        {
            MaxWidth = maxWidth;
            MaxHeight = maxHeight;
            WidthToHeightRatio = widthToHeightRatio;

            // Only one of the two minimums is used, and the other side is derived from the ratio
            // so the minimum keeps the proportions. When MaxWidth is greater than MaxHeight,
            // minHeight is used. Otherwise, including squares, minWidth is used.
            if (MaxWidth > MaxHeight)
            {
                MinHeight = minHeight;
                // Example: ratio 2.0 and minHeight 10 give MinWidth 20; the minWidth argument is
                // ignored.
                MinWidth = minHeight * WidthToHeightRatio;
            }
            else
            {
                MinWidth = minWidth;
                // Example: ratio 0.5 and minWidth 10 give MinHeight 20. A ratio of 0 gives
                // infinity here, or NaN when minWidth is also 0, and no exception is thrown.
                MinHeight = minWidth / WidthToHeightRatio;
            }
        }
    }
}
