/*
 * Parameters factory for composite generators. It supplies InOutSourceVariables.Empty as the
 * input/output source, without using the id manager, and a MemoryPool200Factory for the memory
 * pools.
 */
using Jalmenex.ProgrammableRelay.Helper;

namespace Jalmenex.ProgrammableRelay.Factories
{
    public sealed class CompositeGeneratorParametersFactory : BaseGeneratorParametersFactory
    {
        public CompositeGeneratorParametersFactory(DeviceDescription deviceDescription)
            : base(deviceDescription)
        {
        }

        internal override InOutSourceVariables CreateIOVariablesSource(VariableIdManager managerId)
        {
            return InOutSourceVariables.Empty;
        }

        internal override MemoryPoolFactory CreateMemoryPoolFactory()
        {
            return new MemoryPool200Factory();
        }
    }
}
