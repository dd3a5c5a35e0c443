/*
 * Splits a sequence of variables into runs of consecutive entries that match the predicate. Each
 * `MoveNext` that returns true leaves `Address` and `Size` describing one run. `Address` is the
 * first match's address and `Size` is the sum of the run's sizes. For example, matches A (address
 * 10, size 2) and B (size 3), then a non-match, then match D (address 20, size 1) give (10, 5),
 * then (20, 1), then false.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Интерфейс итератора
    /// </summary>
    interface IIterator
    {
        bool MoveNext();
    }

    /// <summary>
    /// Итератор перебирает переменные
    /// </summary>
    sealed class VariablesIterator : IIterator
    {
        /// <summary>
        /// Адрес последовательности переменных
        /// </summary>
        internal int Address
        {
            get { return _startingAddress; }
        }

        /// <summary>
        /// Размер последовательности переменных
        /// </summary>
        internal int Size
        {
            get { return _size; }
        }

        private int _startingAddress = -1, _size;
        private readonly IEnumerator<bool> iterator;
        internal VariablesIterator(IEnumerable<Variable> variables, Func<Variable, bool> predicate)
        {
            // The generator is lazy: nothing is scanned until the first `MoveNext`, so `Address`
            // starts at -1 and `Size` at 0.
            iterator = GetNext(variables, predicate).GetEnumerator();
        }

        private IEnumerable<bool> GetNext(IEnumerable<Variable> variables, Func<Variable, bool> predicate)
        {
            foreach (var variable in variables)
            {
                if (predicate(variable))
                {
                    if (_startingAddress < 0)
                    {
                        _startingAddress = variable.Address;
                    }
                    _size += variable.GetSize();
                    continue;
                }
                    
                // A non-matching variable closes the current run, and the run is reported only if
                // its total size is above zero.
                if (_size > 0)
                {
                    yield return true;    
                }
                // This reset runs only when the caller asks for the next run. The properties
                // therefore keep the reported values until then.
                _size = 0;
                _startingAddress = -1;
            }

            // Reports a run that lasts to the end of the sequence.
            if (_size > 0)
            {
                yield return true;
            }
        }

        public bool MoveNext()
        {
            // Advances at most one step.
            while (iterator.MoveNext())
            {
                return iterator.Current;
            }

            return false;
        }
    }
}
