using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Hands out sequential IDs in the range [MinId, maxCount), skipping the excluded ones.
    /// </summary>
    public sealed class UniqueIdManager
    {
        private long _nextId;
        private readonly int _maxId;

        private readonly HashSet<long> _excludedUniqueIds;

        internal int CurrentId => (int)_nextId;

        private int _minId;
        public int MinId 
        {
            get {
                return _minId;
            }
            set {
                // Only a positive MinId blocks a later change. A value of 0 or below can be set
                // again, and every set restarts numbering at the new value.
                if (_minId > 0) {
                    throw new InvalidOperationException();
                }

                _minId = value;
                _nextId = _minId;
            }
        }

        public UniqueIdManager(int maxCount, IEnumerable<int> excludedIds = null)
        {
            _maxId = maxCount;

            _excludedUniqueIds = excludedIds?
                .Select(item => (long)item)
                .ToHashSet() ?? new HashSet<long>();
        }

        public uint GetNextIdAsUnsigned()
        {
            // This check covers only the start. Skipping excluded IDs can still run out inside
            // GetNextIdValue.
            if (_nextId >= _maxId)
            {
                throw new GeneratorException(Resources.String21);
            }

            return (uint)GetNextIdValue();
        }

        /// <summary>
        /// Метод возвращает уникальный код объекта.
        /// Для этого выполняет атомарное инкрементрование Id.
        /// </summary>
        public int GetNextId()
        {
            if (_nextId >= _maxId)
            {
                throw new GeneratorException(Resources.String21);
            }

            return (int)GetNextIdValue();
        }

        private long GetNextIdValue()
        {
            do
            {
                // The read and the increment are one atomic step, so concurrent callers each
                // receive their own ID, and none at the limit.
                var result = Interlocked.Increment(ref _nextId) - 1;

                if (result >= _maxId)
                {
                    break;
                }

                if (_excludedUniqueIds.Contains(result))
                {
                    continue;
                }

                return result;

            } while (_nextId < _maxId);

            // Reached at the limit, or when every remaining ID below _maxId is excluded.
            throw new GeneratorException(Resources.String21);
        }
    }
}
