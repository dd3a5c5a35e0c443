/*
 * Adds maximum width and height to property-change event data. The old value and both flags go to
 * the base, and by default history is affected but the program is not.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;

public class ImageDataChangedEventArgs : PropertyValueEventArgs
{
    public uint MaxWidth { get; }

    public uint MaxHeight { get; }

    public ImageDataChangedEventArgs(uint maxWidth, uint maxHeight, object? oldValue, bool affectsHistory = true, bool affectsProgram = false)
        : base(oldValue, affectsHistory, affectsProgram)
    {
        MaxWidth = maxWidth;
        MaxHeight = maxHeight;
    }
}
