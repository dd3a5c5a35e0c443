namespace Jalmenex.ProgrammableRelay.Modus
{
    internal class Rtc
    {
        /// <summary>
        /// All fields are bytes, so each value is limited to 0 through 255.
        /// </summary>
        byte second;
        byte minute;
        byte hour;
        byte day;
        /// <summary>
        /// Day and date are kept as separate fields.
        /// </summary>
        byte date;
        byte month;
        byte year;

        /// <summary>
        /// Инициализирует новый экземпляр класса Rtc
        /// </summary>
        public Rtc() {
        }
    }
}
