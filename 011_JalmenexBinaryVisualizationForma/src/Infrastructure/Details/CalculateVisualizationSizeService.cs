/*
 * Asks the native visualization library, through its GetBiggestScreenSize export, for a size
 * figure of a serialized visualization graph.
 */
using System;
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.BinaryVisualizationFormat.Properties;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Details
{
    public class CalculateVisualizationSizeService : ICalculateVisualizationSizeService
    {
        private readonly ILibraryHandleWrapper _visualizationLibHandle;
        
        public CalculateVisualizationSizeService(ILibraryHandleWrapper visualizationLibHandle)
        {
            _visualizationLibHandle = visualizationLibHandle ?? throw new ArgumentNullException(nameof(visualizationLibHandle));
        }

        /// <summary>
        /// The handle is fetched from the wrapper on every call, so a handle replaced through the
        /// wrapper applies to later calls.
        /// </summary>
        public int GetVisualizationSize(byte[] serializedVisualizationGraph)
        {
            return Native.GetVisualizationSize(_visualizationLibHandle.GetHandle(), serializedVisualizationGraph);
        }
    }
}
