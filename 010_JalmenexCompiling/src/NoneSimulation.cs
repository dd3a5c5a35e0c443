/*
 * Fulfils the input/output simulation contract with methods that do nothing, so a program can run
 * without simulating devices; callers share a single instance through the static property.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling
{
    /// <summary>
    /// Ввод-вывод в пустую. Без моделирования.
    /// </summary>
    public class NoneSimulation : IInputOutputSimulation
    {
        #region Поля
        private static readonly NoneSimulation current = new NoneSimulation();
        #endregion
        #region Свойства
        public static NoneSimulation Current
        {
            get { return NoneSimulation.current; }
        }
        #endregion
        #region IInputOutputSimulation Members

        /// <summary>
        /// Both methods ignore their arguments, so null is accepted.
        /// </summary>
        public void SimulationInput(IBuilder ib, ProgramCode program)
        {
        }

        public void SimulationOutput(IBuilder ib, ProgramCode program)
        {
        }

        #endregion
    }
}
