/*
 * Wraps a single stack of untyped values that callers fill and read through Values.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class ElementStateMemento
    {
        /// <summary>
        /// Readonly, so the stack itself is never replaced; only its contents change.
        /// </summary>
        private readonly Stack<object> _values;

        public Stack<object> Values
        {
            get { return _values; }
        }

        public ElementStateMemento()
        {
            _values = new Stack<object>();
        }
    }
}
