/*
 * Supplies the OS platform currently selected for building.
 */
using ReplicationAddOn.Domain;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    public interface ISelectOSPlatform
    {
        OSPlatform GetSelectedOSPlatform();
    }
}
