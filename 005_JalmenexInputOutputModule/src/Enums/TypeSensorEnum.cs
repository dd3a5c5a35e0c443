using Jalmenex.ProgrammableRelay.Attributes;

namespace Jalmenex.InputOutputModule.Enums
{
    /// <summary>
    /// Тип выбранного датчика, для Аналоговых входов
    /// </summary>
    public enum TypeSensorEnum
    {
        /// <summary>
        /// Сопротивление
        /// </summary>
        [MyDescription("String5")]
        [DeviceBrowsable(DevValue = "PR100EA1", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100EA2", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100EA3", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100EA4", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100FA1", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100FA2", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100FA3", IsNegative = true)]
        [DeviceBrowsable(DevValue = "PR100FA4", IsNegative = true)]
        Resistance = 0x00,

        /// <summary>
        /// Ток
        /// </summary>
        [MyDescription("String6")]
        Current = 0x0B,

        /// <summary>
        /// Напряжение
        /// </summary>
        [MyDescription("String7")]
        Voltage = 0x0E
    }
}
