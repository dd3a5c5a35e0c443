/*
 * Creates the visualization formatter and the resources formatter; only the resources formatter
 * takes an IDeviceImageRepository.
 */
using Jalmenex.BinaryVisualizationFormat.Application;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories
{
    internal interface IFormatterFactory
    {
        IVisualizationFormatter CreateVisualizationFormatter();

        IVisualizationResourcesFormatter CreateVisualizationResourcesFormatter(IDeviceImageRepository imageRepository);
    }
}
