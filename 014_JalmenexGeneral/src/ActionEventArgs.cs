/*
 * Event data that carries one value of type T, which handlers may read or replace, and a Canceled
 * flag that handlers may set.
 */
using System;

namespace Jalmenex.General {
    public sealed class ActionEventArgs<T> : EventArgs {
        public bool Canceled { get; set; }
        private T arg;
        public T Value { get { return arg; } set { arg = value; } }
        public ActionEventArgs(T arg) {
            this.arg = arg;
        }

        public ActionEventArgs() {

        }
    }
}
