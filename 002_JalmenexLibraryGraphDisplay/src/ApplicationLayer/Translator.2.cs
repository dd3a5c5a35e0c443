/*
 * Maps a message-layer display descriptor to the matching application display descriptor, copying
 * its size, code page, resources and configuration fields and adding the caller's device package
 * location.
 */
using VisualizationContext.Messages;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    public static class Translator
    {
        public static IDisplayDescriptor To(DisplayDescriptor displayDescriptor, string devicePackageLocation, string imagePackagePath)
        {
            switch (displayDescriptor)
            {
                // Screen descriptors also carry the two resources-file addresses and the image
                // package path, which the slot branch below leaves out.
                case ScreenDisplayDescriptor screenDisplayDescriptor: return new GraphicDisplayDescriptor(screenDisplayDescriptor.Height, screenDisplayDescriptor.Width, screenDisplayDescriptor.CodePage, screenDisplayDescriptor.ResourceVisualObjects, screenDisplayDescriptor.AdditionalConfigurationFile, screenDisplayDescriptor.VisualizationFileModBusAddress, screenDisplayDescriptor.VisualizationResourcesFileModBusAddress, screenDisplayDescriptor.VisualizationResourcesFileAddress, devicePackageLocation, imagePackagePath);
                case SlotsDisplayDescriptor slotDisplayDescriptor: return new SlotDisplayDescriptor(slotDisplayDescriptor.Height, slotDisplayDescriptor.Width, slotDisplayDescriptor.CodePage, slotDisplayDescriptor.ResourceVisualObjects, slotDisplayDescriptor.AdditionalConfigurationFile, slotDisplayDescriptor.VisualizationFileModBusAddress, devicePackageLocation);
                // Any other subtype ends here with NotSupportedException, and so does a null
                // descriptor, because type patterns never match null.
                default: throw new NotSupportedException(nameof(displayDescriptor));
            }
        }
    }
}
