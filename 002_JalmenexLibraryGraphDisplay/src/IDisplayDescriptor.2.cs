/*
 * Read-only description of a display: its size and code page, configuration and resource names,
 * package locations, and the ModBus and file addresses used for visualization files and resources.
 */
namespace Jalmenex.LibraryGraphDisplay
{
    public interface IDisplayDescriptor
    {
        string AdditionalConfigurationFile { get; }

        int CodePage { get; }

        int Height { get; }

        string ResourceVisualObjects { get; }

        int Width { get; }

        ushort VisualizationFileModBusAddress { get; }

        ushort VisualizationResourcesFileModBusAddress { get; }

        uint VisualizationResourcesFileAddress { get; }

        string DevicePackageLocation { get; }

        string ImagePackagePath { get; }
    }
}
