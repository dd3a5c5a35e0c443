/*
 * Receives variable updates, step execution and reset calls, and has a settable running flag.
 */
namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public interface ISimulationStatusListener
    {
        void UpdateReferencedVariable(Guid variable, object value);

        void ExecuteStep();

        bool IsRunning { get; set; }

        void Reset();
    }
}
