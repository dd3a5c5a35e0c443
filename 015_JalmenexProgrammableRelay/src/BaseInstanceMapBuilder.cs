using System.Linq;

using Jalmenex.ProgrammableRelay.LowLevelStructures;
using Jalmenex.ProgrammableRelay.Structures;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Базовый класс для инстаневой карты всех архитектур.
    /// </summary>
    public abstract class BaseInstanceMapBuilder
    {
        /// <summary>
        /// Создает дескриптор экземпляра функционального блока.
        /// </summary>
        protected internal abstract InstanceDescriptor CreateInstanceDescriptor(FunctionalBlockInstance fbInstance, DeviceDescription deviceDescription, IVariableAddressPacker descriptorAddressPacker);

        /// <summary>
        /// Создает схему памяти экземпляров ФБ.
        /// </summary>
        /// <returns>Наследник класса <see cref="InstancesMap"/>.</returns>
        internal InstancesMap Build(Generator generator, IVariableAddressPacker descriptorAddressPacker)
        {
            // There is one descriptor per instance, in the enumeration order of
            // generator.Instances.Values.
            return new InstancesMap { instances = generator.Instances.Values.Select(item => CreateInstanceDescriptor(item, generator.DeviceDescription, descriptorAddressPacker)).ToArray() };
        }
    }
}
