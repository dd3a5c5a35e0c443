using System.IO;
using ReplicationAddOn.Domain;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    /// <summary>
    /// The wizard folder the user chose holds one project folder per platform (Windows, Linux); the resources
    /// file the utility embeds is written into it.
    /// </summary>
    internal sealed class WizardCatalogsService : IWizardCatalogsService
    {
        internal const string ExternalResourcesFileName = "ExternalResources.resources";
        private readonly MainViewModel _viewModel;

        public WizardCatalogsService(MainViewModel viewModel) => _viewModel = viewModel;

        public string GetWizardCatalogPathByOSPlatform(OSPlatform osPlatform) =>
            Path.Combine(_viewModel.ReplicationWizardPath, osPlatform.ToString());

        public string GetExternalResourcesPathByOSPlatform(OSPlatform osPlatform) =>
            Path.Combine(GetWizardCatalogPathByOSPlatform(osPlatform), ExternalResourcesFileName);
    }
}
