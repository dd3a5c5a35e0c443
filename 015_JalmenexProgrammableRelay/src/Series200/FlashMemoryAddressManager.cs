namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Менеджер логических адресов областей памяти с циклом записи
    /// </summary>
    public sealed class FlashMemoryAddressManager : BaseAddressMemoryManager
    {
        /// <summary>
        /// Address starts at the starting address and can be set freely afterwards, with no range
        /// check here.
        /// </summary>
        private int _address;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="startingAddress">Начальный адрес</param>
        internal FlashMemoryAddressManager(int startingAddress)
            : base(startingAddress)
        {
            // The starting address is kept both by the base class and in this field, which is what
            // Address reads and writes.
            _address = startingAddress;
        }

        internal override int Address
        {
            get => _address;
            set => _address = value;
        }
    }
}
