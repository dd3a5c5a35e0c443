/*
 * Gives each variable guid a unique int uid from a fixed range. The guids passed to the
 * constructor are numbered first, in their order, and guids seen later are numbered on demand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.FtVisualizationFormatAdapter.Properties;

namespace Jalmenex.FtVisualizationFormatAdapter
{
    class VariablesUidRepository
    {
        private const int _m0DVisuLowAddr = 0x50000000;
        private const int _m0DVisuHiAddr = 0x500F4240;

        private readonly Dictionary<Guid, int> _variablesMap;

        private int _nextUid = _m0DVisuLowAddr;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="variablesIds">Используемые переменные в идентификаторах моностих выражений. Если null, то используется пустой список.</param>
        public VariablesUidRepository(IEnumerable<Guid> variablesIds = null)
        {
            // Reuses the sequence if it is already a list, and otherwise materializes it once so
            // Count and ToDictionary don't enumerate it twice; null becomes an empty list.
            var guids = (variablesIds as IList<Guid> ?? variablesIds?.ToList()) ?? new List<Guid>(0);

            // Size of the inclusive range: 0x500F4240 - 0x50000000 + 1 = 1,000,001 uids.
            const int maxvar = _m0DVisuHiAddr - _m0DVisuLowAddr + 1;

            if (guids.Count > maxvar)
            {
                throw new ArgumentOutOfRangeException(Resources.AllowedForVisualizationVariablesCountOverflowed);
            }

            // Uids follow input order, so [A, B] gives A = 0x50000000 and B = 0x50000001; a
            // repeated guid makes ToDictionary throw ArgumentException.
            _variablesMap = guids.ToDictionary(id => id, _ => GetNextExpId());
        }

        public int GetUidForVariable(Guid variableId)
        {
            if (_variablesMap.ContainsKey(variableId))
            {
                return _variablesMap[variableId];
            }

            // Unknown guids are stored, so asking again returns the same uid; after [A, B], a new
            // guid C gets 0x50000002.
            var newid = GetNextExpId();

            _variablesMap[variableId] = newid;
            return newid;
        }

        private int GetNextExpId()
        {
            // Checked before the increment, so the high address itself is still handed out.
            if (_nextUid > _m0DVisuHiAddr)
            {
                throw new ArgumentOutOfRangeException(Resources.AllowedForVisualizationVariablesCountOverflowed);
            }

            return _nextUid++;
        }
    }
}
