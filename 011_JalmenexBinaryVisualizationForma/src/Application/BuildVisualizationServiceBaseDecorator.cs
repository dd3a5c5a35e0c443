/*
 * Abstract decorator over BaseBuildVisualizationService. It keeps a wrapped build service and also
 * passes its own serializer, compilation path and save service to the base. Subclasses therefore
 * get both the wrapped service and the base fields, and Build stays abstract here.
 */
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    /// <summary>
    /// Base decorator for <see cref="BaseBuildVisualizationService"/>.
    /// </summary>
    public abstract class BuildVisualizationServiceBaseDecorator : BaseBuildVisualizationService
    {
        protected readonly BaseBuildVisualizationService _buildVisualizationService;
        
        protected BuildVisualizationServiceBaseDecorator(BaseBuildVisualizationService buildVisualizationService,
            IVisualizationGraphSerializer graphSerializer, string compilationPath,
            ISaveVisualizationDataService saveVisualizationDataService) : base(graphSerializer,
            compilationPath, saveVisualizationDataService)
        {
            _buildVisualizationService = buildVisualizationService;
        }
    }
}
