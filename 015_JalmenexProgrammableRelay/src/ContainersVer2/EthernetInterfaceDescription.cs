/*
 * Ethernet interface description that adds a container unique id, parameter strings and an
 * optional apply-parameter unique id.
 */
namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
    public class EthernetInterfaceDescription : InterfaceDescription
    {
        public int ContainerUniqueId { get; set; }

        public string Parameters { get; set; }

        public string UnchangeableParameters { get; set; }

        public uint? ApplyParameterUniqueId { get; set; }
    }
}
