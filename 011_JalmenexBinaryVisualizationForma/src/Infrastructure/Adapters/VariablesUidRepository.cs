/*
 * Hands out integer uids from a fixed range for variable Guids, reusing a uid when a Guid is asked
 * for again. The constructor pre-assigns uids in the given order, and unseen Guids get the next
 * free value later. Running past the upper bound throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    using Domain;
    using Properties;

    public class VariablesUidRepository : IVariablesUidRepository
    {
        /// <summary>
        /// The range is inclusive at both ends, giving 1,000,001 usable uids.
        /// </summary>
        private const int _m0DVisuLowAddr = 1342177280;
        private const int _m0DVisuHiAddr = 1343177280;

        private readonly Dictionary<Guid, int> _variablesMap;

        private int _nextUid = _m0DVisuLowAddr;

        public VariablesUidRepository(IEnumerable<Guid> variablesIds)
            => _variablesMap = variablesIds.ToDictionary(id => id, _ => GetNextExpId());
        

        public int GetUidForVariable(Guid variableId)
        {
            if (_variablesMap.ContainsKey(variableId))
            {
                return _variablesMap[variableId];
            }

            int result = GetNextExpId();
            _variablesMap[variableId] = result;
            return result;
        }

        private int GetNextExpId()
        {
            // The check runs before the increment, so the upper bound itself is still handed out
            // and only the call after it throws.
            if (_nextUid > _m0DVisuHiAddr)
            {
                throw new ArgumentOutOfRangeException(Resources.AllowedForVisualizationVariablesCountOverflowed);
            }
            return _nextUid++;
        }
    }
}
