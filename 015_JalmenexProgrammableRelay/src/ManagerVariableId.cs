using System.Threading;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Идентификатор переменной
    /// </summary>
    public sealed class ManagerVariableId
    {
        /// <summary>
        /// Количество использованных идентификаторов
        /// </summary>
        internal int UsedId
        {
            // Equals the number of ids issued so far, which is also the id the next call will
            // return.
            get { return _nextVariableId; }
        }
        /// <summary>
        /// Количество использованных идентификаторов
        /// </summary>
        internal int CurrentId
        {
            get { return _nextVariableId; }
        }

        /// <summary>
        /// Ид следующей переменный
        /// </summary>
        private int _nextVariableId;

        /// <summary>
        /// Максимальное количество переменных
        /// </summary>
        private readonly int _maxCountVariable;

        public ManagerVariableId(int maxCountVariable)
        {
            _maxCountVariable = maxCountVariable;
        }


        /// <summary>
        /// Получить уникальный идентификатор переменной
        /// </summary>
        internal int GetNextVariableId()
        {
            // Ids run from 0 to maxCountVariable - 1. With a limit of 3, ids 0, 1 and 2 are
            // returned and the fourth call throws.
            if (_nextVariableId == _maxCountVariable)
            {
                throw new GeneratorException(Resources.String21);
            }

            // The value is read before the counter advances, so the first id returned is zero.
            int id = _nextVariableId;
            Interlocked.Increment(ref _nextVariableId);
            return id;
        }
    }
}
