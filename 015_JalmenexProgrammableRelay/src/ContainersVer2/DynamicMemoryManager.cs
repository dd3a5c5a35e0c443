/*
 * Memory manager that packs addresses with VariableAddressPackerVer2 and advances the running
 * memory address by each allocation's size, counted from offset zero.
 */
using System;
using Jalmenex.ProgrammableRelay.Helper;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
    public sealed class DynamicMemoryManager : BaseMemoryManager
    {
        /// <summary>
        /// Each allocation part is computed from this offset.
        /// </summary>
        private const Int32 StorageStartOffset = 0;

        public DynamicMemoryManager(DeviceDescription deviceDescription)
            : base(deviceDescription, new VariableAddressPackerVer2())
        {
        }

        protected override void AllocatePartMemory(Func<Int32, Int32> func)
        {
            _addressMemory += func.Invoke(StorageStartOffset);
        }
    }
}
