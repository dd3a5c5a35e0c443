/*
 * Converts a domain display descriptor into the matching message descriptor. A screen descriptor
 * becomes a GraphicDisplayDescriptor, which also gets both resources-file addresses and the image
 * package path. A slots descriptor becomes a SlotDisplayDescriptor, which gets neither. The device
 * package location is passed to both. Any other descriptor type raises NotSupportedException.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using System;
using VisualizationContext.Messages;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    public static class Translator
    {
        public static IDisplayDescriptor To(DisplayDescriptor displayDescriptor, string devicePackageLocation, string imagePackagePath)
        {
            if (displayDescriptor is ScreenDisplayDescriptor screenDisplayDescriptor)
            {
                return new GraphicDisplayDescriptor(
                    screenDisplayDescriptor.Height,
                    screenDisplayDescriptor.Width,
                    screenDisplayDescriptor.CodePage,
                    screenDisplayDescriptor.ResourceVisualObjects,
                    screenDisplayDescriptor.AdditionalConfigurationFile,
                    screenDisplayDescriptor.VisualizationFileModBusAddress,
                    screenDisplayDescriptor.VisualizationResourcesFileModBusAddress,
                    screenDisplayDescriptor.VisualizationResourcesFileAddress,
                    devicePackageLocation, imagePackagePath);
            }

            // The image package path and the resources-file addresses are not passed on for slot
            // displays.
            if (displayDescriptor is SlotsDisplayDescriptor slotDisplayDescriptor)
            {
                return new SlotDisplayDescriptor(
                    slotDisplayDescriptor.Height,
                    slotDisplayDescriptor.Width,
                    slotDisplayDescriptor.CodePage,
                    slotDisplayDescriptor.ResourceVisualObjects,
                    slotDisplayDescriptor.AdditionalConfigurationFile,
                    slotDisplayDescriptor.VisualizationFileModBusAddress,
                    devicePackageLocation);
            }

            // A null descriptor matches neither pattern, so it also ends here as
            // NotSupportedException rather than ArgumentNullException. The exception message is
            // the literal text "displayDescriptor", not the runtime type.
            throw new NotSupportedException(nameof(displayDescriptor));
        }
    }
}
