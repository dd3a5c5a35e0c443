/*
 * Event data holding the slot control view models added to a slot; a null collection is rejected
 * at construction with ArgumentNullException.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Slot;
internal class ControlsAddedOnSlotEventArgs : EventArgs
{
    public ControlsAddedOnSlotEventArgs(IEnumerable<SlotControlViewModel> addedControls)
    {
        AddedControls = addedControls is null
            ? throw new ArgumentNullException(nameof(addedControls))
            : addedControls;
    }

    public IEnumerable<SlotControlViewModel> AddedControls { get; }
}
