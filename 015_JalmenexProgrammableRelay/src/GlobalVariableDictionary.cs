/*
 * Gives each variable a position in a global buffer by keeping its offset from the start of the
 * output area, and records the lowest position so offsets can be reported relative to it.
 * AddVariables can be called several times, and both lookup methods answer only for variables
 * already added, throwing otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class GlobalVariableDictionary
    {
        /// <summary>
        /// Lowest global address registered so far; it starts at int.MaxValue so the first added
        /// variable always replaces it.
        /// </summary>
        private int _startingAddress = int.MaxValue;
        private readonly Dictionary<IRealVariable, int> _variables;

        internal int StartingAddress => _startingAddress;

        public GlobalVariableDictionary()
        {
            _variables = new Dictionary<IRealVariable, int>();
        }

        public void AddVariables(IEnumerable<BaseVariable> variables, int addressOutput, int addressGlobalBuffer)
        {
            var variableArray = variables.ToArray();

            // Сначала сформируем список всех переменных
            var realVariables = variableArray.Union(variableArray
                .OfType<DeviceArrayVariable>()
                .SelectMany(array => array.Elements));

            // Array variables contribute both themselves and their elements, and Union drops
            // repeats within this call.
            foreach (var variable in realVariables)
            {
                // Example: an output area at 100, a variable at 108 and a global buffer at 500
                // give offset 8 and global address 508.
                var offsetInOutputBuffer = variable.Address - addressOutput;

                // A variable below the output area aborts the call, but variables handled earlier
                // in the same call stay registered.
                if (offsetInOutputBuffer < 0)
                {
                    throw new ProgrammableRelayException(Resources.PublicVariableDoesNotExistInOutputArea);
                }

                // A variable already registered keeps its first address, although the range check
                // above still runs for it.
                if (_variables.ContainsKey(variable))
                {
                    continue;
                }

                var addressInGlobalBuffer = addressGlobalBuffer + offsetInOutputBuffer;
                _variables.Add(variable, addressInGlobalBuffer);

                if (_startingAddress > addressInGlobalBuffer)
                {
                    _startingAddress = addressInGlobalBuffer;
                }
            }
        }

        public int GetOffset(IRealVariable variable)
        {
            if (!_variables.TryGetValue(variable, out var result))
            {
                throw new InvalidOperationException(Resources.VariableDoesNotExistInGlobalList);
            }

            // The result is relative to the lowest registered address, so addresses 500 and 508
            // give 0 and 8.
            return result - _startingAddress;
        }

        public int GetAddressInGlobalBuffer(IRealVariable variable)
        {
            if (!_variables.TryGetValue(variable, out var result))
            {
                throw new InvalidOperationException(Resources.VariableDoesNotExistInGlobalList);
            }

            return result;
        }

        /// <summary>
        /// Returns the highest stored global address, or 0 when nothing is registered.
        /// </summary>
        public int GetSize()
        {
            var maxAddress = 0;

            foreach (var pair in _variables)
            {
                if (pair.Value > maxAddress)
                {
                    maxAddress = pair.Value;
                }
            }

            return maxAddress;
        }
    }
}
