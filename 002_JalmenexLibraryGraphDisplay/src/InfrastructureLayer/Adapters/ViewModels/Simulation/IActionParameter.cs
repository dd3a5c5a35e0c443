/*
 * Lets a simulation parameter expose a read-only IActionGroup through Action.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    public interface IActionParameter
    {
        IActionGroup Action { get; }
    }
}
