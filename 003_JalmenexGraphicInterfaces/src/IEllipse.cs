namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Эллипс.
    /// </summary>
    public interface IEllipse
    {
        /// <summary>
        /// Начальный угол сектора.
        /// </summary>
        ushort SectorBeginAngle { get; set; }

        /// <summary>
        /// Конечный угол сектора.
        /// </summary>
        ushort SectorEndAngle { get; set; }

        /// <summary>
        /// Является ли сектором.
        /// </summary>
        bool IsSector { get; }
    }
}
