namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Ось.
    /// </summary>
    public interface IAxis
    {
        /// <summary>
        /// Тип оси.
        /// </summary>
        AxisType AxisType { get; }

        /// <summary>
        /// Шрифт заголовка.
        /// </summary>
        byte FontSizeValue { get; }

        /// <summary>
        /// Цвет оси.
        /// </summary>
        long Color { get; }

        /// <summary>
        /// Толщина оси.
        /// </summary>
        byte ThicknessValue { get; }

        /// <summary>
        /// Видна ли ось.
        /// </summary>
        bool IsVisible { get; }

        /// <summary>
        /// Видны ли значения неосновных делений.
        /// </summary>
        bool AreMinorTicksVisible { get; }

        /// <summary>
        /// Минимальное значение.
        /// </summary>
        double MinValue { get; }

        /// <summary>
        /// Максимальное значение.
        /// </summary>
        double MaxValue { get; }
    }
}
