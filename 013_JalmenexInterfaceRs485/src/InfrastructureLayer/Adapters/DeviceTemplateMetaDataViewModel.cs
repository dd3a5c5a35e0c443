/*
 * Gathers the header text, image, creation and modification texts and the pins of a device
 * template into one object whose values are fixed after initialisation.
 */
using System.Collections.Generic;
using System.Drawing;
namespace Jalmenex.InterfaceRs485.InfrastructureLayer.Adapters
{
    public class DeviceTemplateMetaDataViewModel
    {
        public string HeaderText { get; init; }

        public Image Image { get; init; }

        public string CreationData { get; init; }

        public string ModificationData { get; init; }

        public IReadOnlyCollection<DevicePinViewModel> Pins { get; init; }
    }
}
