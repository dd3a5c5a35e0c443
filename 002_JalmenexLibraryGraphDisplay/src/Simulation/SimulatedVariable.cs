/*
 * Wraps a bound IVariable for simulation, reading Id and Type through to it while keeping its own
 * mutable Value, which starts as the boxed int 0. Equality and hashing use only Id, so two
 * wrappers of the same variable count as one key.
 */
using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    internal sealed class SimulatedVariable
    {
        private readonly IVariable _bindedVariable;
        public SimulatedVariable(IVariable bindedVariable)
        {
            _bindedVariable = bindedVariable;
            Value = 0;

        }

        public Guid Id => _bindedVariable.Id;

        public VariableType Type => _bindedVariable.Type;

        public object Value { get; set; }


        public override bool Equals(object obj) => obj is SimulatedVariable variable ? this.Id.Equals(variable.Id) : false;
        public override int GetHashCode() => 2108858624 + this.Id.GetHashCode();
    }
}
