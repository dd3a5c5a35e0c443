using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.DeviceContainersVer2
{
    /// <summary>
    /// Дескриптор параметра, как его видят спецификации узлов; реализован <see cref="Entities.DescriptorSection"/>.
    /// </summary>
    public abstract class DescriptorNode
    {
        public abstract int GetUniqueId();

        public abstract CustomAttributes GetCustomAttributes();
    }
}
