/*
 * Works out which Modbus read and write functions a network variable may use, given its variable
 * type. The allowed functions are limited to those supplied at construction. Each query starts
 * from a fixed "all network functions" entry. It then appends the intersection of the stored list
 * with the functions that fit the type. The read and write function validators call it to accept
 * or reject a chosen function.
 */
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Валидатор чтения сетевого параметра.
    /// </summary>
    public sealed class NetworkVariableFunctionManager
    {
        #region fields
        /// <summary>
        /// The constructor copies both sequences into these lists, so later changes to the caller's
        /// sequences do not change the answers.
        /// </summary>
        private readonly List<Rs485ReadFunction> _readFunctions;
        private readonly List<Rs485WriteFunction> _writeFunctions;
        #endregion

        #region c`tor
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="readFunctions">Список поддерживаемых функций чтения.</param>
        /// <param name="writeFunctions">Список поддерживаемых функций записи.</param>
        public NetworkVariableFunctionManager(IEnumerable<Rs485ReadFunction> readFunctions,
                                              IEnumerable<Rs485WriteFunction> writeFunctions)
        {
            _writeFunctions = new List<Rs485WriteFunction>(writeFunctions);
            _readFunctions = new List<Rs485ReadFunction>(readFunctions);
        }
        #endregion

        #region funcs
        /// <summary>
        /// Получить список поддерживаемых функций чтения.
        /// </summary>
        /// <param name="variableType">Тип переменной</param>
        /// <returns></returns>
        public IEnumerable<Rs485ReadFunction> GetReadFunctions(VariableType variableType)
        {
            // ReadAllNetworkFunctions is always offered, whatever the type.
            var retval = new[] { Rs485ReadFunction.ReadAllNetworkFunctions }.ToList();

            // Coil variables may be read with either coil or discrete-input functions.
            // DiscreteInput variables may be read only with discrete-input functions. Any other
            // type gets the two register read functions.
            switch (variableType)
            {
                case VariableType.Coil:
                    // Intersect keeps the order of the stored list and drops duplicates. For
                    // example, if the stored list is ReadInputRegisters, ReadDiscreteInputs,
                    // ReadCoils, a Coil gets ReadAllNetworkFunctions, ReadDiscreteInputs,
                    // ReadCoils.
                    retval.AddRange(_readFunctions.Intersect(new[] { Rs485ReadFunction.ReadCoils, Rs485ReadFunction.ReadDiscreteInputs }));
                    break;
                case VariableType.DiscreteInput:
                    retval.AddRange(_readFunctions.Intersect(new[] { Rs485ReadFunction.ReadDiscreteInputs }));
                    break;
                default:
                    retval.AddRange(_readFunctions.Intersect(new[] { Rs485ReadFunction.ReadHoldingRegisters, Rs485ReadFunction.ReadInputRegisters }));
                    break;
            }

            return retval;
        }
        /// <summary>
        /// Получить список поддерживаемых функций записи.
        /// </summary>
        /// <param name="variableType">Тип переменной</param>
        /// <returns></returns>
        public IEnumerable<Rs485WriteFunction> GetWriteFunctions(VariableType variableType)
        {
            // WriteAllNetworkFunctions is always the first entry, so even a type with no write
            // functions gets a non-empty list.
            var retval = new[] { Rs485WriteFunction.WriteAllNetworkFunctions }.ToList();

            switch (variableType)
            {
                // A DiscreteInput gets no write functions beyond the always-present first entry.
                case VariableType.DiscreteInput:
                    break;
                case VariableType.Coil:
                    retval.AddRange(_writeFunctions.Intersect(new[] { Rs485WriteFunction.WriteSingleCoil, Rs485WriteFunction.WriteMultipleCoils }));
                    break;
                case VariableType.InputRegister:
                case VariableType.HoldingRegister:
                    retval.AddRange(_writeFunctions.Intersect(new[] { Rs485WriteFunction.WriteSingleRegister, Rs485WriteFunction.WriteMultipleRegisters }));
                    break;
                // Types not named above may use only WriteMultipleRegisters, and only if it was
                // supplied at construction.
                default:
                    retval.AddRange(_writeFunctions.Intersect(new[] { Rs485WriteFunction.WriteMultipleRegisters }));
                    break;
            }

            return retval;
        }
        #endregion
    }
}
