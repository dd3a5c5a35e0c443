namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    /// <summary>
    /// Controller for a menu object.
    /// </summary>
    internal interface IMenuSimulationControl : ISelectableControl
    {
        /// <summary>
        /// Moves the menu selection one step forward in the simulation.
        /// </summary>
        void IncrementSelectedIndex();
        void DecrementSelectedIndex();
    }
}
