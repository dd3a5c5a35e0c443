/*
 * Lets the simulation push a variable value to the host and add or remove view commands that are
 * identified by Guid.
 */
using Jalmenex.LibraryGraphDisplay.Simulation;
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public interface IHostSimulation
    {
        void UpdateVariable(Guid variable, object value);

        void AddSimulationWindowViewCommand(string description, Image image, Guid id);

        void RemoveSimulationWindowViewCommand(Guid id);
    }
}
