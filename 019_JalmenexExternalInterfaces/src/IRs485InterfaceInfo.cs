/*
 * RS-485 mode values, and an interface reporting the mode and a settable slot number.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces
{
    public enum Rs485Mode
    {
        /// <summary>
        /// Ведомый
        /// </summary>
        [MultilingualDescription("ModeSlave")]
        Slave,
        /// <summary>
        /// Ведущий
        /// </summary>
        [MultilingualDescription("ModeMaster")]
        Master,

        /// <summary>
        /// MasterModbus and MasterDevice both equal Master (1), so their values can't be told apart
        /// from it.
        /// </summary>
        Off = 2, MasterModbus = Master, MasterDevice = Master
    }
    public interface IRs485InterfaceInfo
    {
        Rs485Mode Mode { get; }
        int SlotNumber { get; set; }
    }
}
