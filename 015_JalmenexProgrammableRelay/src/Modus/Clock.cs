namespace Jalmenex.ProgrammableRelay.Modus
{
    internal class Clock
    {
        /// <summary>
        /// Each Clock owns its own Rtc record, so instances never share date and time fields.
        /// </summary>
        Rtc rtc = new Rtc();
        /// <summary>
        /// Fixed at four bytes; every Clock starts with all four zeroed.
        /// </summary>
        byte[] packedRtc = new byte[4];

        byte weekInMonth;
        byte weekInYear;
        byte error;

        /// <summary>
        /// Инициализирует новый экземпляр класса Clock
        /// </summary>
        public Clock()
        {
        }
    }
}
