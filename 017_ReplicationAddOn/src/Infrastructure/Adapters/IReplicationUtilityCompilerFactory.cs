/*
 * Factory that returns the utility compiler matching a given OS platform.
 */
using ReplicationAddOn.Domain;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    public interface IReplicationUtilityCompilerFactory
    {
        IUtiliteCompiler GetCompilerByOSPlatform(OSPlatform osPlatform);
    }
}
