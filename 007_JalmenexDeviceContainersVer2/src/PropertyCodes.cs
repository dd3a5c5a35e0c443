namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Имена свойств дескриптора.
    /// </summary>
    public static class PropertyCodes
    {
        /// <summary>
        /// Уникальный идентификатор параметра.
        /// </summary>
        public const string DescriptionId = "M0x0d";
    }
}
