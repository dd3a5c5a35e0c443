/*
 * Immutable value holding a register number, a bit position and a register size, set once in the
 * constructor and read only through ToString, e.g. "NetworkVariableValuePointer [Register=5,
 * Bit=2, RegisterSize=16]".
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Domain
{
    public struct NetworkVariableValuePointer
    {
        private readonly int _register;

        private readonly int _bit;

        private readonly int _registerSize;

        public NetworkVariableValuePointer(int register, int bit, int registerSize)
        {
            _register = register;
            _bit = bit;
            _registerSize = registerSize;
        }

        public override string ToString()
        {
            return $"{nameof(NetworkVariableValuePointer)} [Register={_register}, Bit={_bit}, RegisterSize={_registerSize}]";
        }
    }
}
