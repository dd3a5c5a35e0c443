namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Имена разделов описания контейнера по их назначению.
    /// </summary>
    public static class Keywords
    {
        public static class ContainerTypes
        {
            public const string Descriptors = ContainerTags.DESCRIPTORS;
        }

        public static class DescriptorItemTypes
        {
            public const string Descriptor = ContainerTags.DESCRIPTOR;
        }
    }
}
