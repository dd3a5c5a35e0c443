/*
 * Event data holding the slot control view models that were added; a null sequence is rejected,
 * and only the constructor sets the property.
 */
using System;
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal class ControlsAddedOnSlotEventArgs : EventArgs
    {
        public ControlsAddedOnSlotEventArgs(IEnumerable<SlotControlViewModel> addedControls)
        {
	        if (addedControls == null)
	        {
		        throw new ArgumentNullException("addedControls");
	        }
	        AddedControls = addedControls;
        }

        public IEnumerable<SlotControlViewModel> AddedControls { get; private set; }
    }
}
