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

        /// <summary>
        /// Ось без диапазона значений (ось X).
        /// </summary>
        Normal = X,

        /// <summary>
        /// Ось с диапазоном значений (ось Y).
        /// </summary>
        Stepped = Y,

        /// <summary>
        /// Имена тех же осей в модуле отображения (002).
        /// </summary>
        Horizontal = X, XAxis = X,
        Vertical = Y, YAxis = Y,
    }
}
