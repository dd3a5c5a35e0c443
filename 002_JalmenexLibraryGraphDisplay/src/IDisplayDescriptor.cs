/*
 * Describes a target display: its width, height and code page, its configuration and resource file
 * names, the Modbus addresses of its visualization files, and its package paths.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;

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

        /// <summary>
        /// Unlike the two Modbus addresses, which are 16-bit, this is a 32-bit unsigned address.
        /// </summary>
        uint VisualizationResourcesFileAddress { get; }

        string DevicePackageLocation { get; }

        string ImagePackagePath { get; }
    }
}
