/*
 * Tracks a single RAM allocation cursor for a device. The cursor starts at the family's RAM base,
 * and registered allocation delegates or direct AllocateSize calls each read it and move it
 * forward. RunAllocateGlobal and RunAllocateMemory call their delegates one after another, and
 * after every step CheckAddress enforces alignment and raises an out-of-memory event once the
 * cursor passes the last RAM byte.
 */
using System;
using System.Linq;
using Jalmenex.ProgrammableRelay.Events;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Предоставляет базовую функциональность для участников, участвующих в распределении оперативной памяти.
    /// </summary>
    public abstract class BaseMemoryManager
    {
        /// <summary>
        /// Упаковщик адреса
        /// </summary>
        private readonly IVariableAddressPacker _addressPacker;

        /// <summary> Зарезервированное число байт </summary>
        internal int Reserved => _addressMemory - _deviceFamily.AddressRam;

        public int AddressMemory => _addressMemory;

        protected Func<int, int> _funcAllocateMemory;
        private Func<int, int> _funcAllocateGlobal;

        protected int _addressMemory;

        protected readonly DeviceFamily _deviceFamily;

        protected readonly int _maxRamAddress;
        protected readonly int _alignment;

        protected BaseMemoryManager(
            DeviceDescription deviceDescription,
            IVariableAddressPacker addressPacker = null)
        {
            _addressPacker = addressPacker ?? new DefaultAddressPacker();

            _deviceFamily = deviceDescription.DeviceFamily;
            _addressMemory = _deviceFamily.AddressRam;
            // Address of the last usable RAM byte: a base of 0x2000 with 0x1000 bytes gives
            // 0x2FFF.
            _maxRamAddress = _deviceFamily.AddressRam + _deviceFamily.MaxRamSize - 1;

            _alignment = deviceDescription.Architecture.Alignment;
        }

        public void AddFuncAllocateRam(Func<int, int> func)
        {
            _funcAllocateMemory += func;
        }

        internal void RunAllocateMemory()
        {
            if (_funcAllocateMemory == null)
            {
                return;
            }

            // The invocation list is snapshotted and each delegate is called separately. Invoking
            // the multicast delegate directly would give all of them the same input and keep only
            // the last result; here each one receives the cursor the previous one returned.
            var methods = _funcAllocateMemory.GetInvocationList().Cast<Func<int, int>>().ToArray();

            foreach (var method in methods)
            {
                AllocatePartMemory(method);
                CheckAddress();
            }
        }

        /// <summary>
        /// Derived managers can change how one step is applied; the base version replaces the
        /// cursor with the delegate's result.
        /// </summary>
        protected virtual void AllocatePartMemory(Func<int, int> func)
        {
            _addressMemory = func(_addressMemory);
        }

        internal void AddFuncAllocateGlobal(Func<int, int> func)
        {
            _funcAllocateGlobal += func;
        }

        internal void RunAllocateGlobal()
        {
            if (_funcAllocateGlobal == null)
            {
                return;
            }

            var methods = _funcAllocateGlobal.GetInvocationList().Cast<Func<int, int>>().ToArray();

            foreach (var method in methods)
            {
                AllocatePartMemory(method);
                CheckAddress();
            }
        }
        
        /// <summary>
        /// Padding is computed from the size alone, so the result is aligned only when the incoming
        /// address already is. For example, with a padding of 2 for size 6 at alignment 4, address
        /// 100 becomes 108.
        /// </summary>
        public int GetNextAlignedAddress(int address, int size)
        {
            return address + size + Bingo.GetPadding(size, this._alignment);
        }

        public int PackVariableAddress(int address)
        {
            return _addressPacker.PackAddress(address, StorageType.Temporal);
        }

        internal int AllocateSize(int size)
        {
            // Returns the new cursor, not the start of the reserved block; callers that need the
            // block start read AddressMemory before calling.
            _addressMemory = GetNextAlignedAddress(_addressMemory, size);

            this.CheckAddress();
            return _addressMemory;
        }

        protected void CheckAddress()
        {
            if (_addressMemory % this._alignment != 0)
            {
                throw new ProgrammableRelayException(Resources.String30);
            }

            // Running past RAM only raises a deferred OutOfMemoryEvent instead of throwing, so the
            // cursor keeps its out-of-range value and the caller continues.
            if (_addressMemory > _maxRamAddress)
            {
                DomainEvents.RaiseWithDeferredCreation<OutOfMemoryEvent>(() => OutOfMemoryEvent.FromStorageType(StorageType.Temporal));
            }
        }
    }
}
