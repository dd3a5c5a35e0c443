/*
 * Declares the singletons Rtc and Clock, each with a private constructor, holding byte and int
 * fields, with Clock referencing the Rtc instance; each static instance field carries
 * BingoIgnoreField.
 */
namespace Jalmenex.ProgrammableRelay
{
    class Rtc
    {
        private byte second;
        private byte minute;
        private byte hour;
        private byte day;
        private byte date;
        private byte month;
        private byte year;

        [BingoIgnoreField]
        private static readonly Rtc _instance = new Rtc();
        internal static Rtc Instance => _instance;

        private Rtc() 
        {
        }
    }

    class Clock
    {
        private byte weekInMonth;
        private byte weekInYear;
        private int packedRtc;
        private byte error;
        
        [BingoIgnoreField]
        private static readonly Clock _instance = new Clock();
        internal static Clock Instance => _instance;
        
        private Rtc rtc = Rtc.Instance;
        
        private Clock()
        {
            
        }
        
        internal static int GetSize(DeviceDescription description)
        {
            // The fields are never assigned here, so the result depends on the device architecture
            // passed in, not on stored values.
            return Bingo.OffsetOf(_instance, null, description.Architecture);
        }
    }
}
