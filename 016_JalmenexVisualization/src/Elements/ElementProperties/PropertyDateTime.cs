/*
 * A date-time property whose editor and converter work on the base _value, while three hidden
 * fields keep a date-time, a display format and whether the date part is shown. All four travel in
 * the snapshot and come back from it, and the copy constructor copies the three fields after the
 * base copy. Whether the value is serialized depends on these three fields alone, not on _value.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Helper;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    [Serializable]
    sealed class PropertyDateTime : BasePropertyElement
    {
        private static readonly DateTime DefaultDateTime = new DateTime(2000, 1, 1);
        /// <summary>
        /// Custom .NET format of 24-hour hours, minutes and seconds, so half past two in the
        /// afternoon shows as 14:30:00.
        /// </summary>
        private const string DefaultDisplayFormat = "HH:mm:ss";

        private DateTime _dateTime;
        private bool _displayDate;
        private string _displayFormat = DefaultDisplayFormat;

        public PropertyDateTime(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
            _dateTime = DefaultDateTime;
        }
        
        public PropertyDateTime(BasePropertyElement other)
            : base(other)
        {
            // Throws InvalidCastException when other is not a PropertyDateTime.
            var otherTyped = (PropertyDateTime)other;
            _dateTime = otherTyped._dateTime;
            _displayFormat = otherTyped._displayFormat;
            _displayDate = otherTyped._displayDate;
        }

        [Browsable(false)]
        public DateTime DateTime
        {
            get { return _dateTime; }
            set { 
                // An equal value returns early; unlike Value, this setter never reaches SetValue.
                if (Equals(_dateTime, value)) return;
                _dateTime = value;
            }
        }

        [Browsable(false)]
        public string DisplayFormat
        {
            get { return _displayFormat; }
            set { 
                if (Equals(_displayFormat, value)) return;
                _displayFormat = value;
            }
        }

        [Browsable(false)]
        public bool DisplayDate
        {
            get { return _displayDate; }
            set { _displayDate = value; }
        }

        [Editor(typeof(PropertyDateTimeEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropertyDateTimeConverter))]
        public override object Value
        {
            get { return _value; }
            set { 
                if (Equals(_value, value)) return;

                SetValue(value, true);
            }
        }

        private bool ShouldSerializeValue()
        {
            return !IsValueDefault();
        }
        
        public override BaseElementPropertySnapshot CreateSnapshot()
        {
            return new PropertyDateTimeSnapshot(CreatElementPropertySnapshot(), _value, _dateTime, _displayFormat, _displayDate);
        }

        #region ISerializable Members
        
        protected override void InitializePropertiesFromSnapshot(BaseElementPropertySnapshot snapshot)
        {
            if (!(snapshot is PropertyDateTimeSnapshot dateTimeSnapshot))
                throw new InvalidOperationException();

            _value = dateTimeSnapshot.Value;
            _dateTime = dateTimeSnapshot.DateTime;
            _displayFormat = dateTimeSnapshot.DisplayFormat;
            _displayDate = dateTimeSnapshot.DisplayDate;
        }

        protected override bool IsValueDefault()
        {
            // True only when all three hidden fields hold their defaults; _value takes no part in
            // the test.
            return Equals(_dateTime, DefaultDateTime) && Equals(_displayDate, false) &&
                   Equals(_displayFormat, DefaultDisplayFormat);
        }


        #endregion
    }
}
