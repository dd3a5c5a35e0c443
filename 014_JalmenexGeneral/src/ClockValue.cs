/*
 * Holds an on/off pair of date-times, a bit mask that selects which of month, day, hour, minute
 * and second take part, and a flag that decides whether the mask is packed too. Every public
 * setter raises ValueChanged, and the IsNotUsing* flags do so through the Mask setter.
 * DateOnToUInt32 and DateOffToUInt32 pack each date into one 32-bit word, and ToString shows both
 * dates, marking unused parts. Equality, hashing and the == operator all compare the same four
 * fields.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Jalmenex.General {
    [Serializable]
    public sealed class ClockValue : ICompositeType, ICloneable, IEquatable<ClockValue> {
        /// <summary>
        /// The handler list is excluded from binary serialization, so a deserialized copy starts
        /// with no subscribers.
        /// </summary>
        [field: NonSerialized]
        [field: XmlIgnore]
        public event EventHandler ValueChanged;
        /// <summary>
        /// True when the Second bit is clear. Setting true clears the bit and setting false sets
        /// it; the getters and setters below follow the same inverted pattern for their own bits.
        /// </summary>
        public bool IsNotUsingSecond {
            get {
                return (this.mask & UseMask.Second) == 0; ;
            }
            set {
                if(!value)
                    this.Mask |= UseMask.Second;
                else
                    this.Mask &= ~UseMask.Second;
            }
        }
        public bool IsNotUsingMinute {
            get {
                return (this.mask & UseMask.Minute) == 0;
            }
            set {
                if(!value)
                    this.Mask |= UseMask.Minute;
                else
                    this.Mask &= ~UseMask.Minute;
            }
        }
        public bool IsNotUsingHour {
            get {
                return (this.mask & UseMask.Hour) == 0;
            }
            set {
                if(!value)
                    this.Mask |= UseMask.Hour;
                else
                    this.Mask &= ~UseMask.Hour;
            }
        }
        public bool IsNotUsingDay {
            get {
                return (this.mask & UseMask.Day) == 0;
            }            
            set {
                if(!value)
                    this.Mask |= UseMask.Day;
                else
                    this.Mask &= ~UseMask.Day;
            }
        }        
        public bool IsNotUsingMonth {
            get {
                return (this.mask & UseMask.Month) == 0;
            }
            set {
                if(!value)
                    this.Mask |= UseMask.Month;
                else
                    this.Mask &= ~UseMask.Month;
            }
        }
        private DateTime dateOn;
        private DateTime dateOff;
        /// <summary>
        /// Decides whether the top bits of each packed word hold the mask itself or the fixed value
        /// 31.
        /// </summary>
        private bool usingMask;
        private UseMask mask;
        public bool UsingMask {
            get { return usingMask; }
            set {
                this.usingMask = value;
                this.FireValueChanged();
            }
        }
        public UseMask Mask { 
            get { return this.mask; }
            set {
                this.mask = value;
                this.FireValueChanged();
            } 
        }
        public DateTime DateOn { 
            get { return this.dateOn; }
            set { 
                this.dateOn = value;
                this.FireValueChanged();
            } 
        }
        public DateTime DateOff { 
            get { return this.dateOff; }
            set {
                this.dateOff = value;
                this.FireValueChanged();
            } 
        }

        public ClockValue() {
        }

        public ClockValue(DateTime dateOn, DateTime dateOff, UseMask mask, bool usingMask) {
            this.dateOn = dateOn;
            this.dateOff = dateOff;
            this.mask = mask;
            this.usingMask = usingMask;
        }

        /// <summary>
        /// The delegate is copied to a local, so a handler that unsubscribes between the null check
        /// and the call cannot cause a null invocation.
        /// </summary>
        private void FireValueChanged() {
            var handler = this.ValueChanged;
            if(handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Layout: seconds in bits 0-5, minutes in 6-11, hour in 12-16, day in 17-21, month in
        /// 22-25, and from bit 26 the mask or 31. A part whose mask bit is clear packs as 0.
        /// Example: usingMask false, only Hour and Minute set, 14:30:15 gives 30&lt;&lt;6=1920 plus
        /// 14&lt;&lt;12=57344 plus 31&lt;&lt;26=2080374784, which is 2080434048.
        /// </summary>
        public uint DateOnToUInt32() {
            return (uint)(
                (((mask & UseMask.Second) != 0) ? dateOn.Second : 0) |
                (((mask & UseMask.Minute) != 0) ? dateOn.Minute : 0) << 6 |
                (((mask & UseMask.Hour) != 0) ? dateOn.Hour : 0) << 12 |
                (((mask & UseMask.Day) != 0) ? dateOn.Day : 0) << 17 |
                (((mask & UseMask.Month) != 0) ? dateOn.Month : 0) << 22 |
                ((usingMask ? (int)mask : 31) << 26));
        }

        /// <summary>
        /// Same layout as DateOnToUInt32, applied to dateOff.
        /// </summary>
        public uint DateOffToUInt32() {
            return (uint)(
                (((mask & UseMask.Second) != 0) ? dateOff.Second : 0) |
                (((mask & UseMask.Minute) != 0) ? dateOff.Minute : 0) << 6 |
                (((mask & UseMask.Hour) != 0) ? dateOff.Hour : 0) << 12 |
                (((mask & UseMask.Day) != 0) ? dateOff.Day : 0) << 17 |
                (((mask & UseMask.Month) != 0) ? dateOff.Month : 0) << 22 |
                ((usingMask ? (int)mask : 31) << 26));
        }

        /// <summary>
        /// Gives "dd.MM H:mm:ss ÷ dd.MM H:mm:ss" with "--" for each part whose bit is clear, and
        /// the hour is not padded. Example: with Day and Month cleared the output is "--.-- 9:05:00
        /// ÷ --.-- 17:30:00".
        /// </summary>
        public override sealed string ToString() {
            return string.Format("{0}.{1} {2}:{3}:{4} ÷ {5}.{6} {7}:{8}:{9}",
                (Mask & UseMask.Day) == 0 ? "--" : dateOn.Day.ToString("D2", CultureInfo.CurrentCulture),
                (Mask & UseMask.Month) == 0 ? "--" : dateOn.Month.ToString("D2", CultureInfo.CurrentCulture),
                (Mask & UseMask.Hour) == 0 ? "--" : dateOn.Hour.ToString(CultureInfo.CurrentCulture),
                (Mask & UseMask.Minute) == 0 ? "--" : dateOn.Minute.ToString("D2", CultureInfo.CurrentCulture),
                (Mask & UseMask.Second) == 0 ? "--" : dateOn.Second.ToString("D2", CultureInfo.CurrentCulture),
                (Mask & UseMask.Day) == 0 ? "--" : dateOff.Day.ToString("D2", CultureInfo.CurrentCulture),
                (Mask & UseMask.Month) == 0 ? "--" : dateOff.Month.ToString("D2", CultureInfo.CurrentCulture),
                (Mask & UseMask.Hour) == 0 ? "--" : dateOff.Hour.ToString(CultureInfo.CurrentCulture),
                (Mask & UseMask.Minute) == 0 ? "--" : dateOff.Minute.ToString("D2", CultureInfo.CurrentCulture),
                (Mask & UseMask.Second) == 0 ? "--" : dateOff.Second.ToString("D2", CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Building through the constructor raises no ValueChanged and does not carry the
        /// ValueChanged subscribers over to the copy.
        /// </summary>
        public object Clone() {
            return new ClockValue(this.DateOn, this.DateOff, this.Mask, this.UsingMask);
        }


        public override bool Equals(object obj) {
            ClockValue other = obj as ClockValue;
            if(other == null)
                return false;
            return this.Equals(other);          
        }

        /// <summary>
        /// Hash combines the same values that Equals compares, so equal instances hash alike.
        /// </summary>
        public override int GetHashCode() {
            unchecked {
                int hash = this.dateOn.GetHashCode();
                hash = hash * 31 + this.dateOff.GetHashCode();
                hash = hash * 31 + (int)this.mask;
                hash = hash * 31 + (this.usingMask ? 1 : 0);
                return hash;
            }
        }

        public bool Equals(ClockValue other) {
            if(other == null)
                return false;
            // Compares all four values through their properties, which return the same fields that
            // GetHashCode combines.
            return other.DateOn == this.DateOn && other.DateOff == this.DateOff && other.Mask == this.Mask && other.UsingMask == this.UsingMask;
        }

        public static bool operator ==(ClockValue a, ClockValue b) {            
            // Casting to object keeps these null checks from recursing into this operator. Two
            // nulls are equal, and a single null is unequal.
            if(((object)a == null) && ((object)b == null))
                return true;
            if(((object)a == null) || ((object)b == null))
                return false;
            return a.Equals(b);
        }

        public static bool operator !=(ClockValue a, ClockValue b) {
            return !(a == b);
        }        
    }
}
