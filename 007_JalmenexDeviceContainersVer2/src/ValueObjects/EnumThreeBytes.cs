using System;

namespace Jalmenex.DeviceContainersVer2.ValueObjects
{
    /// <summary>
    /// Перечисление трехбайтных значения.
    /// </summary>
    public sealed class EnumThreeBytes
    {
        /// <summary>
        /// Максимально возможное значение.
        /// </summary>
        public static int MaxValue { get; } = (int) Math.Pow(2, 24) - 1;
    }
}
