namespace Jalmenex.General
{
    /// <summary>
    /// None is the zero value, meaning no calibration type is set.
    /// </summary>
    public enum TypeCalibration
    {
        None,

        /// <summary>
        /// Тип для модуля 114
        /// </summary>
        PR114,

        /// <summary>
        /// Тип для модуля 200
        /// </summary>
        PR200,

        /// <summary>
        /// Тип для модуля 303
        /// </summary>
        PRMx3,

        /// <summary>
        /// Тип для модуля 100
        /// </summary>
        PR100,

        /// <summary>
        /// Тип для модуля 100 версий до 1.2.0.0
        /// </summary>
        PR100Legacy,

        /// <summary>
        /// Тип для модуля CdM
        /// </summary>
        CdmWithDat,
    }
}
