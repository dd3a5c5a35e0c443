namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Тип оси.
    /// </summary>
    public enum AxisType
    {

        /// <summary>
        /// Ось X.
        /// </summary>
        X = 1,

        /// <summary>
        /// Ось Y.
        /// </summary>
        Y = 2,
    }
}
