/*
 * Parameters factory for Series 200 devices. Input/output variables come from an
 * InOutVariablesOptimizedSource built on the device description and the id manager passed in, and
 * memory pools come from a MemoryPoolDefaultFactory.
 */
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Helper.VisualObjects;
using Jalmenex.ProgrammableRelay.PropertyViews;
using Jalmenex.ProgrammableRelay.Serializers;

namespace Jalmenex.ProgrammableRelay.Factories
{
    public sealed class Series200GeneratorParametersFactory : BaseGeneratorParametersFactory
    {
        public Series200GeneratorParametersFactory(DeviceDescription deviceDescription)
            : base(deviceDescription)
        {
        }

        internal override InOutSourceVariables CreateIOVariablesSource(VariableIdManager managerId)
        {
            return new InOutVariablesOptimizedSource(_deviceDescription, managerId);
        }

        internal override MemoryPoolFactory CreateMemoryPoolFactory()
        {
            return new MemoryPoolDefaultFactory();
        }
    }
}
