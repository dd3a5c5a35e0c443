/*
 * Resolves the wizard catalog and external resources directory paths for a given OS platform.
 */
using ReplicationAddOn.Domain;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    public interface IWizardCatalogsService
    {
        string GetWizardCatalogPathByOSPlatform(OSPlatform osPlatform);

        string GetExternalResourcesPathByOSPlatform(OSPlatform osPlatform);
    }
}
