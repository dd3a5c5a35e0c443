/*
 * Keeps a fixed starting address while a subclass supplies the current Address, so the space used
 * is the distance between the two.
 */
namespace Jalmenex.ProgrammableRelay
{
    public abstract class BaseAddressMemoryManager
    {
        #region Fields

        protected readonly int _startingAddress;

        #endregion

        #region Properties

        internal abstract int Address { get; set; }

        /// <summary>
        /// Size is Address minus the start. For example, a start of 0x100 and an Address of 0x140
        /// give 0x40. If a subclass moves Address below the start, Size becomes negative.
        /// </summary>
        internal int Size
        {
            get { return Address - _startingAddress; }
        }

        internal int StartingAddress
        {
            get { return _startingAddress; }
        }

        #endregion

        #region Constructors

        protected BaseAddressMemoryManager(int startingAddress)
        {
            _startingAddress = startingAddress;
        }

        #endregion
    }
}
