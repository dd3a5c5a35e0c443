/*
 * Creates Ver2 device variables and arrays and reserves their space in the given memory pool. Each
 * template takes the pool's storage type. During a reservation, an OutOfMemoryEvent is replaced
 * with one whose message depends on whether the pool holds network inputs or outputs.
 */
using System;
using System.Linq;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay.Events;
using Jalmenex.ProgrammableRelay.Factories;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
    public sealed class VariableFactory : IVariableFactory
    {
        /// <summary>
        /// Array elements are created with this index instead of a variable id.
        /// </summary>
        private const int EmptyVariableIndex = -1;

        public BaseVariable CreateVariable(MemoryPool memoryPool, VariableType valueType, int id)
        {
            return Create(memoryPool, valueType, id);
        }

        public BaseVariable CreateNetworkVariable(MemoryPool memoryPool, VariableType valueType, int id, int offset)
        {
            // Network variables are created and reserved in the same way as plain ones.
            return Create(memoryPool, valueType, id);
        }

        public DeviceArrayVariable CreateArrayVariable(MemoryPool memoryPool, ArrayType arrayType, int arrayId)
        {
            using (DomainEvents.ReplaceEvent<OutOfMemoryEvent>(_ => new OutOfMemoryEvent(GetMessage(memoryPool.StorageType))))
            {
                // Holds one element template per position in each range; e.g. ranges of lengths 3
                // and 2 give 3 + 2 = 5 element templates.
                var arrayTemplate = new VariableArrayTemplate(
                    arrayType.Ranges.Select(range => range.GetLength()).SelectMany(count =>
                        Enumerable.Range(1, count).Select(item =>
                            new VariableTemplate(arrayType.ElementType, memoryPool.StorageType, default(object)))),
                    arrayType.ElementType, memoryPool.StorageType, default(object));

                // Creates one ArrayElementVariable per element counted by GetLength, each with its
                // own template and EmptyVariableIndex.
                var elements = Enumerable
                    .Repeat(0, arrayType.GetLength())
                    .Select(_ =>
                        new ArrayElementVariable(
                            new VariableTemplate(arrayType.ElementType, memoryPool.StorageType, default(object)),
                            EmptyVariableIndex))
                    .ToArray();

                var deviceArrayVariable = new DeviceArrayVariable(arrayTemplate, elements, arrayId);
                // Only the array template is reserved, not the individual element templates.
                memoryPool.ReserveVariable(deviceArrayVariable.Template);
                return deviceArrayVariable;
            }
        }

        private static BaseVariable Create(MemoryPool memoryPool, VariableType valueType, int id)
        {
            // The replacement applies only inside this using block, around the reservation.
            using (DomainEvents.ReplaceEvent<OutOfMemoryEvent>(
                _ => new OutOfMemoryEvent(GetMessage(memoryPool.StorageType))))
            {
                var variable = new DeviceVariable(new VariableTemplate(valueType, memoryPool.StorageType, default(object)), id);
                memoryPool.ReserveVariable(variable.Template);
                return variable;
            }
        }

        private static string GetMessage(StorageType storageType)
        {
            // Network input and output pools get a network-specific message; every other storage
            // type gets the generic one.
            switch (storageType)
            {
                case StorageType.NetInput:
                case StorageType.NetOutput:
                    return Resources.ContainersVer2_NetworkVariableOutOfMemory;
                default:
                    return Resources.VariableOutOfMemory;
            }
        }
    }
}
