/*
 * Event data carrying the dropped slot control view model; the constructor rejects null, so
 * handlers can read DroppedControl without checking it.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ViewModels;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    class ControlDroppedOnSlotEventArgs : EventArgs
    {
        public ControlDroppedOnSlotEventArgs(SlotControlViewModel droppedControl)
        {
            if (droppedControl == null)
            {
                throw new ArgumentNullException("droppedControl");
            }

            DroppedControl = droppedControl;
        }

        public SlotControlViewModel DroppedControl { get; }
    }

}
