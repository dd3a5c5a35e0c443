/*
 * Reports whether a .NET SDK of the given major version is available.
 */
namespace ReplicationAddOn.Application
{
    public interface ICheckDotNetSdk
    {
        bool IsVersionAvailable(int majorVersion);
    }
}
