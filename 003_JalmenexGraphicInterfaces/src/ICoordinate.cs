namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Координата (для высоты есть отдельный интерфейс).
    /// </summary>
    public interface ICoordinate
    {

        /// <summary>
        /// X.
        /// </summary>
        double X { get; }

        /// <summary>
        /// Y.
        /// </summary>
        double Y { get; }
    }
}
