/*
 * A device editor configuration that adds a settable list of Slot objects.
 */
using System;
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    [Serializable]
    public class SlotsConfiguration : EditrosConfigurations.DeviceEditorConfiguration
    {
        public List<Slot> Slots { get; set; }
    }
}
