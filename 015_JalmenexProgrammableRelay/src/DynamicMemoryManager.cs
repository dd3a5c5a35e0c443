/*
 * Memory manager variant that tracks allocation as a single running counter. Both
 * address-alignment queries return 0, each allocation adds a size to _addressMemory, and
 * CheckAddress throws ProgrammableRelayException once the counter passes _maxRamAddress.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Interfaces;
using System;
using System.Ext;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class DynamicMemoryManager : BaseMemoryManager
    {
        public DynamicMemoryManager(DeviceDescription deviceDescription)
        : base(deviceDescription)
        {
        }

        public override int GetNextAlignedAddress(int address, int size)
        {
            return 0;
        }

        public override int GetNextAddress(int address, int size)
        {
            return 0;
        }

        protected override void CheckAddress()
        {
            // Only a counter strictly above _maxRamAddress throws; a counter equal to it passes.
            if (_addressMemory > _maxRamAddress) throw new ProgrammableRelayException(Properties.Resources.String15);
        }

        protected override void AllocatePartMemory(Func<int, int> func)
        {
            // The function is called with 0, not the current address, so its result acts as a
            // plain size; e.g. a counter of 100 and a function returning 8 give 108.
            _addressMemory += func(0);
        }
    }
}
