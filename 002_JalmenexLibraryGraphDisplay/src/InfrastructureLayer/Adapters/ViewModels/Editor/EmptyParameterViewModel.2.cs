/*
 * A parameter view model that adds nothing to its base beyond a name and measuring unit.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class EmptyParameterViewModel : BaseParameterViewModel
{
    public EmptyParameterViewModel(string name, string measuringUnit) : base(name, measuringUnit)
    {
    }
}
