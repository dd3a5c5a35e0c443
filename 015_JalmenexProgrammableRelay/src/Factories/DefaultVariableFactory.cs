/*
 * Creates device variables with ids from its own VariableIdManager. Pool lookups and reservations
 * go through the generator stored at construction, and an optional offset fixes the variable's
 * address inside its pool.
 */
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Helper.HelpObjects;
using Jalmenex.ProgrammableRelay.Interfaces;
using System;

namespace Jalmenex.ProgrammableRelay.Factories
{
    internal sealed class DefaultVariableFactory : IVariableFactory
    {
        private readonly Generator _generator;
        private readonly VariableIdManager _variableIdManager;

        public DefaultVariableFactory(Generator generator, VariableIdManager variableIdManager)
        {
            _generator = generator;
            // A null id manager throws ArgumentNullException here.
            _variableIdManager = variableIdManager ?? throw new ArgumentNullException(nameof(variableIdManager));
        }

        public BaseVariable Create(Generator generator, VariableType valueType, StorageType storageType, int offset = -1)
        {
            MemoryPool memoryPool = _generator.GetMemoryPool(storageType);
            // When the pool cannot take the value type, GeneratorException is thrown before an id
            // is drawn from the id manager.
            if (!memoryPool.ReserveVariable(valueType))
            {
                throw new GeneratorException(Properties.Resources.VariableOutOfMemory);
            }

            DeviceVariable variable = new DeviceVariable(new VariableTemplate(valueType, storageType), _variableIdManager.GetNextVariableId());
            // The offset is relative to the pool start; e.g. StartingAddress 0x100 and offset 4
            // give address 0x104. The default of -1, or any negative value, leaves Address as
            // DeviceVariable sets it.
            if (offset >= 0)
            {
                variable.Address = memoryPool.StartingAddress + offset;
            }
            return variable;
        }
    }
}
