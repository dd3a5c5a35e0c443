/*
 * Decorates another visualization builder and, when the image repository holds at least one image,
 * first builds the visualization resources. The resources are formatted and serialized, then
 * passed to the native pointer update with the configured file address. They are registered at
 * their own register address and saved as binary and text files. The wrapped builder then runs
 * with the same manager and root.
 */
using System.IO;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public class BuildVisualizationWithResourcesService : BuildVisualizationServiceBaseDecorator
    {
        private readonly DeviceVisualizationResourcesFileSettings _settings;
        private readonly IVisualizationResourcesFormatter _formatter;
        private readonly IDeviceImageRepository _imageRepository;
        private readonly IUpdateVisuResourcesPointersService _updateVisuResourcesPointersService;

        public BuildVisualizationWithResourcesService(DeviceVisualizationResourcesFileSettings settings,
            IVisualizationResourcesFormatter formatter,
            IDeviceImageRepository imageRepository,
            IUpdateVisuResourcesPointersService updateVisuResourcesPointersService,
            BaseBuildVisualizationService buildVisualizationService,
            IVisualizationGraphSerializer graphSerializer,
            string compilationPath,
            ISaveVisualizationDataService saveVisualizationDataService) : base(buildVisualizationService, graphSerializer, compilationPath, saveVisualizationDataService)
        {
            _settings = settings;
            _formatter = formatter;
            _imageRepository = imageRepository;
            _updateVisuResourcesPointersService = updateVisuResourcesPointersService;
        }

        public override void Build(ICompilationResourcesManager compilationResourcesManager, IVisualizationRoot root)
        {
            // With no images this whole step is skipped and only the wrapped builder runs, so no
            // resources file is registered or written.
            if (_imageRepository.ContainsAnyImage())
            {
                var formattedResources = _formatter.MakeFormattedObject();
                var serializedData = _graphSerializer.Serialize(formattedResources);
                
                void SaveVisualizationData()
                {
                    _saveVisualizationDataService.SaveDataInBinFormat(Path.Combine(_compilationPath, DeviceVisualizationResourcesFileSettings.VisualizationResourcesBinaryFileName), serializedData);
                    _saveVisualizationDataService.SaveDataInTextFormat(Path.Combine(_compilationPath, DeviceVisualizationResourcesFileSettings.VisualizationResourcesTxtFileName), formattedResources.ToString());
                }
                // Runs before registration and saving, so both receive the array as it is after
                // the native call. A failed update throws, and the wrapped build below never runs.
                _updateVisuResourcesPointersService.UpdateImagePointers(serializedData, _settings.VisualizationResourcesFileAddress);
                compilationResourcesManager.AddCompiledResource(serializedData, _settings.VisualizationResourcesRegisterAddress, DeviceVisualizationResourcesFileSettings.VisualizationResourcesBinaryFileName);
                SaveVisualizationData();
            }
            // Reached whether the resources step succeeds or is skipped, so any resources are
            // registered before the main visualization.
            _buildVisualizationService.Build(compilationResourcesManager, root);
        }
    }
}
