/*
 * Contract for registering a NuGet package source under an address and a name.
 */
namespace ReplicationAddOn.Application
{
    public interface INugetSourcesService
    {
        void AddSource(string sourceAddress, string sourceName);
    }
}
