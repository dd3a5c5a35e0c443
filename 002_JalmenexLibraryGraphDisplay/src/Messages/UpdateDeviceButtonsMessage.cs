/*
 * A public message holding a read-only list of DeviceButtonConfiguration entries; the list
 * reference is stored as given, not copied.
 */
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    public sealed class UpdateDeviceButtonsMessage
    {
        public IReadOnlyList<DeviceButtonConfiguration> DeviceButtons { get; }

        public UpdateDeviceButtonsMessage(IReadOnlyList<DeviceButtonConfiguration> deviceButtons)
        {
            DeviceButtons = deviceButtons;
        }
    }
}
