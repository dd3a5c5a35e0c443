/*
 * Compiles a visualization root into the device build. The root is formatted into a low-level
 * graph and serialized, and its variables feed the container build. The serialized bytes are then
 * registered as a compiled resource and written to the compilation path as a binary file and a
 * readable text dump. The serializer, compilation path and save service come from the base class.
 * The container file service and description item serializer only build a fresh description item
 * repository on each call.
 */
using System.IO;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public class BuildVisualizationService : BaseBuildVisualizationService
    {
        private readonly DeviceVisualizationFileSettings _settings;
        private readonly IVisualizationFormatter _visualizationFormatter;
        private readonly IVisualizationContainerFileService _visualizationContainerFileService;
        private readonly IDescriptionItemSerializer _descriptionItemSerializer;

        public BuildVisualizationService(DeviceVisualizationFileSettings settings,
            IVisualizationFormatter visualizationFormatter,
            IVisualizationGraphSerializer graphSerializer,
            string compilationPath,
            ISaveVisualizationDataService saveVisualizationDataService, 
            IVisualizationContainerFileService visualizationContainerFileService,
            IDescriptionItemSerializer descriptionItemSerializer) : base(graphSerializer,
            compilationPath, saveVisualizationDataService)
        {
            _settings = settings;
            _visualizationFormatter = visualizationFormatter;
            _visualizationContainerFileService = visualizationContainerFileService;
            _descriptionItemSerializer = descriptionItemSerializer;
        }

        public override void Build(ICompilationResourcesManager compilationResourcesManager, IVisualizationRoot root)
        {
            var lowLevelFormattedObject = _visualizationFormatter.MakeFormattedObject(root);
            var serializedData = _graphSerializer.Serialize(lowLevelFormattedObject.FormattedVisualizationGraph);
            // Only the unique ids of the formatted variables go into the names mapping used by the
            // container build.
            var namesMapping = new VariablesUidRepository(lowLevelFormattedObject.VariablesData.Select(v => v.UniqueId));

            // The local function captures the serialized bytes and the formatted object, so the
            // files it writes match exactly what was registered.
            void SaveVisualizationData()
            {
                _saveVisualizationDataService.SaveDataInBinFormat(Path.Combine(_compilationPath, DeviceVisualizationFileSettings.VisualizationBinaryFileName), serializedData);
                _saveVisualizationDataService.SaveDataInTextFormat(Path.Combine(_compilationPath, DeviceVisualizationFileSettings.VisualizationTxtFileName), lowLevelFormattedObject.FormattedVisualizationGraph.ToString());
            }

            var ids = new DescriptionItemRepository(_visualizationContainerFileService,
                _descriptionItemSerializer);

            new BuildVisualizationContainerService(namesMapping, ids).Build(compilationResourcesManager, lowLevelFormattedObject.VariablesData);
            compilationResourcesManager.AddCompiledResource(serializedData, _settings.VisualizationFileRegisterAddress,
                DeviceVisualizationFileSettings.VisualizationBinaryFileName);
            // Files are written last, so if the container build or the registration throws, this
            // call writes no output files.
            SaveVisualizationData();
        }
    }
}
