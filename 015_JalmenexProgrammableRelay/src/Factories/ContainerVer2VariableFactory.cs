/*
 * Creates device variables for container version 2 generators. Network input and output storage is
 * mapped onto the plain Input and Output pools, a slot for the value type is reserved in the
 * generator's pool, and the variable gets the generator's next id.
 */
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Helper.HelpObjects;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.Factories
{
    sealed class ContainerVer2VariableFactory : IVariableFactory
    {
        /// <summary>
        /// No address is assigned here, so the variable keeps whatever address DeviceVariable
        /// starts with.
        /// </summary>
        public BaseVariable Create(Generator generator, VariableType valueType, StorageType storageType, int offset = -1)
        {
            storageType = GetRealMemoryPool(storageType);

            // A failed reservation throws GeneratorException before an id is taken, so no variable
            // is created when the pool is full.
            if (!generator.GetMemoryPool(storageType).ReserveVariable(valueType))
            {
                throw new GeneratorException(Properties.Resources.VariableOutOfMemory);
            }

            return new DeviceVariable(new VariableTemplate(valueType, storageType), generator.GetNextVariableId());
        }

        /// <summary>
        /// E.g. NetInput becomes Input and NetOutput becomes Output; every other storage type is
        /// returned unchanged.
        /// </summary>
        private static StorageType GetRealMemoryPool(StorageType storageType)
        {
            switch (storageType)
            {
                case StorageType.NetInput:
                    return StorageType.Input;
                case StorageType.NetOutput:
                    return StorageType.Output;
                default:
                    return storageType;
            }
        }
    }
}
