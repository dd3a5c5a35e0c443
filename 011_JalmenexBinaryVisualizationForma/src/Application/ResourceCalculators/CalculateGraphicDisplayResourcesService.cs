/*
 * Estimates the memory a visualization root needs by formatting it into a format object,
 * serializing that object and measuring the result, so data flows from the formatter to the
 * serializer to the size service. All three collaborators are injected and must be non-null.
 */
using System;
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators
{
    public class CalculateGraphicDisplayResourcesService: ICalculateDisplayResourcesService
    {
        private readonly IVisualizationFormatter _visualizationRootFormatter;
        private readonly IVisualizationGraphSerializer _visualizationGraphSerializer;
        private readonly ICalculateVisualizationSizeService _calculateVisualizationSizeService;
        
        public CalculateGraphicDisplayResourcesService(IVisualizationFormatter visualizationRootFormatter,
            IVisualizationGraphSerializer visualizationGraphSerializer,
            ICalculateVisualizationSizeService calculateVisualizationSizeService)
        {
            // Null collaborators fail here at construction rather than later inside
            // CalculateMemoryUsage.
            _visualizationRootFormatter = visualizationRootFormatter ?? throw new ArgumentNullException(nameof(visualizationRootFormatter));
            _visualizationGraphSerializer = visualizationGraphSerializer ?? throw new ArgumentNullException(nameof(visualizationGraphSerializer));
            _calculateVisualizationSizeService = calculateVisualizationSizeService ?? throw new ArgumentNullException(nameof(calculateVisualizationSizeService));
        }
        
        public MemoryUsageData CalculateMemoryUsage(IVisualizationRoot root)
        {
            var formattedRoot = _visualizationRootFormatter.MakeFormattedObject(root);
            
            // A null formatted object yields zero for both figures, so the serializer and the size
            // service never receive null.
            if (formattedRoot is null)
            {
                return new MemoryUsageData(0, 0);
            }

            var serializedRoot = _visualizationGraphSerializer.Serialize(formattedRoot);

            var visualizationSize = _calculateVisualizationSizeService.GetVisualizationSize(serializedRoot);

            // The first figure is what the size service reports for the serialized data, and the
            // second is that data's own length.
            return new MemoryUsageData(visualizationSize, serializedRoot.Length);
        }
    }
}
