
/*
 * Parameter view model that adds nothing to the base, built only from a name and a measuring unit.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

internal sealed class EmptyParameterViewModel : BaseParameterViewModel
{
	public EmptyParameterViewModel(string name, string measuringUnit) : base(name, measuringUnit) { }
}
