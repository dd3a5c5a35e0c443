namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Имена разделов и свойств описания контейнера и файла линкера.
    /// </summary>
    public static class ContainerTags
    {
        public const string CONTAINERS = "CONTAINERS";
        public const string LINKS = "LINKS";
        public const string DESCRIPTORS = "DESCRIPTORS";
        public const string DESCRIPTOR = "DESCRIPTOR";
        public const string NODE_KAT = "NODE_KAT";
        public const string VALUE = "VALUE";
        public const string PARAM = "PARAM";
    }
}
