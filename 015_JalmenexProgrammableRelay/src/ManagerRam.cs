/*
 * RAM memory manager; Reset moves the next allocation address back to the device family's RAM
 * start.
 */
namespace Jalmenex.ProgrammableRelay
{
    public sealed class ManagerRam : BaseMemoryManager
    {
        public ManagerRam(DeviceDescription deviceDescription)
            :base(deviceDescription, null)
        {
        }

        internal void Reset()
        {
            _addressMemory = _deviceFamily.AddressRam;
        }
    }
}
