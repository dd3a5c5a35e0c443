using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling
{
    /// <summary>
    /// Ввод/вывод будет осуществлен или на экран, или на физические устройства.
    /// </summary>
    public interface IInputOutputSimulation
    {
        /// <summary>
        /// Implementations receive the builder and program together and decide whether input goes
        /// to the screen or to physical devices.
        /// </summary>
        void SimulationInput(IBuilder ib, ProgramCode program);
        void SimulationOutput(IBuilder ib, ProgramCode program);
    }
}
