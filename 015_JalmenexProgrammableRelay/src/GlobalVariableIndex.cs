/*
 * Value object identifying a variable by its device's position on the bus and its index on that
 * device. Equality uses both parts, ordering sorts by bus position first and index second, and
 * subtraction gives the index difference alone.
 */
using System;
using System.Collections.Generic;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Глобальный индекс переменной (позиция устройства + локальный индекс)
    /// </summary>
    public class GlobalVariableIndex : ValueObject<GlobalVariableIndex>, IComparable<GlobalVariableIndex>
    {
        private readonly uint _devicePositionOnBus;

        private readonly int _variableIndex;

        public int VariableIndex => _variableIndex;

        /// <summary>
        /// Позиция устройства на шине. 0 - локальное устройство.
        /// </summary>
        public uint DevicePositionOnBus => _devicePositionOnBus;

        public GlobalVariableIndex(uint devicePositionOnBus, int variableIndex)
        {
            this._devicePositionOnBus = devicePositionOnBus;
            this._variableIndex = variableIndex;
        }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return _devicePositionOnBus;
            yield return _variableIndex;
        }

        /// <summary>
        /// For example, (0, 5) sorts before (1, 0) because bus position decides first, and (1, 3)
        /// sorts before (1, 7).
        /// </summary>
        public int CompareTo(GlobalVariableIndex other)
        {
            if (_devicePositionOnBus == other._devicePositionOnBus)
            {
                return _variableIndex.CompareTo(other._variableIndex);
            }

            return _devicePositionOnBus.CompareTo(other._devicePositionOnBus);
        }

        /// <summary>
        /// Bus positions are ignored here: (2, 10) minus (1, 4) gives 6.
        /// </summary>
        public static int operator -(GlobalVariableIndex first, GlobalVariableIndex second)
        {
            return first._variableIndex - second.VariableIndex;
        }
    }
}
