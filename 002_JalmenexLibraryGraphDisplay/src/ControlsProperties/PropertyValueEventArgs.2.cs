/*
 * Describes a property value change: the value before it, and whether it should enter history
 * (default yes) and affect the program (default no).
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties;

public class PropertyValueEventArgs : EventArgs
{        
    public object OldValue { get; }
    public bool AffectsHistory { get; }
    public bool AffectsProgram { get; }

    public PropertyValueEventArgs(object oldValue, bool affectsHistory = true, bool affectsProgram = false)
    {
        OldValue = oldValue;
        AffectsHistory = affectsHistory;
        AffectsProgram = affectsProgram;
    }
}
