using System;
using ReplicationAddOn.Application;
using ReplicationAddOn.Domain;

namespace ReplicationAddOn.Infrastructure.Adapters
{
    /// <summary>
    /// msbuild for Windows, dotnet publish for Linux, each in the wizard's folder of that platform.
    /// </summary>
    internal sealed class ReplicationUtilityCompilerFactory : IReplicationUtilityCompilerFactory
    {
        private readonly ICompilationCompletedEventHandler _handler;
        private readonly IWizardCatalogsService _wizardCatalogsService;

        public ReplicationUtilityCompilerFactory(ICompilationCompletedEventHandler handler, IWizardCatalogsService wizardCatalogsService)
        {
            _handler = handler;
            _wizardCatalogsService = wizardCatalogsService;
        }

        public IUtiliteCompiler GetCompilerByOSPlatform(OSPlatform osPlatform)
        {
            // The folder is looked up before the switch, so this happens even for a platform that
            // then throws.
            var workingDirectory = _wizardCatalogsService.GetWizardCatalogPathByOSPlatform(osPlatform);
            switch (osPlatform)
            {
                case OSPlatform.Windows:
                    return new WindowsOSUtilityCompiler(_handler, new RenameFileService(), workingDirectory);
                case OSPlatform.Linux:
                    // Each of the two SDK roles gets its own service instance.
                    return new LinuxOSUtilityCompiler(_handler, new DotNetSdkService(), new DotNetSdkService(), workingDirectory);
                default:
                    // Any platform other than Windows or Linux has no compiler.
                    throw new NotSupportedException(osPlatform.ToString());
            }
        }
    }

    /// <summary>
    /// The Windows utility (.NET Framework) reads BinaryFormatter data, the Linux one JSON.
    /// </summary>
    internal sealed class ResourcesSerializerFactory : IResourcesSerializerFactory
    {
        /// <summary>
        /// Every platform but Windows gets JSON. Unlike the compiler factory, this one never throws
        /// for an unknown platform.
        /// </summary>
        public IResourcesSerializer GetSerializerByOSPlatform(OSPlatform osPlatform) =>
            osPlatform == OSPlatform.Windows ? new BinaryResourcesSerializer() : new JsonResourcesSerializer();
    }
}
