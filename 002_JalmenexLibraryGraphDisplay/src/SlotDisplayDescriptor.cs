/*
 * Holds the display settings for a slot behind IDisplayDescriptor; the constructor copies each
 * argument into a get-only property, so the values are fixed once the object is built, and none
 * are validated or checked for null.
 */
namespace Jalmenex.LibraryGraphDisplay
{
    public class SlotDisplayDescriptor : IDisplayDescriptor
    {
        /// <summary>
        /// Height and width are both int and come first in that order, so swapping them at a call
        /// site still compiles.
        /// </summary>
        public SlotDisplayDescriptor(int height, int width, int codePage, string resourceVisualObjects, string additionalConfigurationFile, ushort visualizationFileModBusAddress, string devicePackageLocation)
        {
            Height = height;
            Width = width;
            CodePage = codePage;
            ResourceVisualObjects = resourceVisualObjects;
            AdditionalConfigurationFile = additionalConfigurationFile;
            VisualizationFileModBusAddress = visualizationFileModBusAddress;
            DevicePackageLocation = devicePackageLocation;
        }

        public int Height { get; }

        public int Width { get; }

        public int CodePage { get; }

        public string ResourceVisualObjects { get; }

        public string AdditionalConfigurationFile { get; }

        /// <summary>
        /// Being a ushort, the address is limited to 0 through 65535.
        /// </summary>
        public ushort VisualizationFileModBusAddress { get; }


        public ushort VisualizationResourcesFileModBusAddress => throw new System.NotImplementedException("VisualizationResourcesFileModBusAddress");


        public uint VisualizationResourcesFileAddress => throw new System.NotImplementedException("VisualizationResourcesFileAddress");


        public string DevicePackageLocation { get; }

        public string ImagePackagePath => throw new System.NotImplementedException("ImagePackagePath");
    }
}
