/*
 * Base for editor parameter rows: holds a settable display name and measuring unit, plus an empty
 * CleanUp hook that subclasses override to detach their event handlers.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal abstract class BaseParameterViewModel : ObservableObject
{
    protected BaseParameterViewModel(string name, string measuringUnit)
    {
        Name = name;
        MeasuringUnit = measuringUnit;
    }

    public string Name { get; set; }
    public string MeasuringUnit { get; set; }

    public virtual void CleanUp()
    {
    }
}
