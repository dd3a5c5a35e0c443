namespace Jalmenex.DeviceModules
{
    /// <summary>
    /// Проверяемые параметры модуля расширения.
    /// </summary>
    public enum DeviceModuleValidatingParameter
    {
        /// <summary>
        /// Время фильтрации входа.
        /// </summary>
        TimeFilter
    }
}
