/*
 * Factory that returns the resources serializer used for a given OS platform, either Windows or
 * Linux.
 */
using ReplicationAddOn.Application;
using ReplicationAddOn.Domain;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    public interface IResourcesSerializerFactory
    {
        IResourcesSerializer GetSerializerByOSPlatform(OSPlatform osPlatform);
    }
}
