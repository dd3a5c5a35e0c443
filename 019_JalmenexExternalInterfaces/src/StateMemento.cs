/*
 * Holds saved values on a stack, so the last value pushed is the first popped. Callers push and
 * pop through Values.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class StateMemento
    {
        private readonly Stack<object> _values;
        public Stack<object> Values
        {
            get { return _values; }
        }
        public StateMemento()
        {
            _values = new Stack<object>();
        }
    }
}
