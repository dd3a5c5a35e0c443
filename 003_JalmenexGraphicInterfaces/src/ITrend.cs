namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Тренд.
    /// </summary>
    public interface ITrend
    {

        /// <summary>
        /// Переменная.
        /// </summary>
        IVariable Variable { get; }

        /// <summary>
        /// Цвет переменной на графике.
        /// </summary>
        uint Color { get; }

        /// <summary>
        /// Толщина линии графика переменной.
        /// </summary>
        byte Thickness { get; }

        /// <summary>
        /// Переменная, определяющая видимость.
        /// </summary>
        IVariable VisibilityVariable { get; }
    }
}
