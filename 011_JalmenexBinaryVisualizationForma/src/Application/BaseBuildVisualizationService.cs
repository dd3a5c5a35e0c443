/*
 * Abstract base for services that build visualization output from an IVisualizationRoot. It holds
 * a graph serializer, a compilation path and a save service for subclasses, and leaves Build to
 * them; Build also receives the compilation resources manager.
 */
using Jalmenex.BinaryVisualizationFormat.Application.Exceptions;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.GraphicInterfaces;
using Jalmenex.BinaryVisualizationFormat.Properties;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public abstract class BaseBuildVisualizationService
    {
        protected readonly IVisualizationGraphSerializer _graphSerializer;
        protected readonly string _compilationPath;
        protected readonly ISaveVisualizationDataService _saveVisualizationDataService;

        public abstract void Build(ICompilationResourcesManager compilationResourcesManager, IVisualizationRoot root);

        /// <summary>
        /// Stores the three arguments as given, with no null checks.
        /// </summary>
        protected BaseBuildVisualizationService(IVisualizationGraphSerializer graphSerializer, string compilationPath,
            ISaveVisualizationDataService saveVisualizationDataService)
        {
            _graphSerializer = graphSerializer;
            _compilationPath = compilationPath;
            _saveVisualizationDataService = saveVisualizationDataService;
        }
    }
}
