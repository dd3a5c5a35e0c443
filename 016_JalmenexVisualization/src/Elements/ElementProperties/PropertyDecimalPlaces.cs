/*
 * A decimal-places property that may also be in an automatic mode. Auto mode holds when the value
 * is a string matching the String62 resource text, in the current culture or in ru-RU, or else
 * when the explicit _auto flag is set. Snapshots store this combined answer, and restoring writes
 * it into _auto.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Helper;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    [Serializable]
    sealed class PropertyDecimalPlaces : BasePropertyElement
    {
        private bool _auto;

        public PropertyDecimalPlaces(string name, VariableType typeProperty)
            : base(name, typeProperty) { }

        public PropertyDecimalPlaces(BasePropertyElement other) : base(other)
        {
            // Takes the combined IsAuto result rather than the raw flag, so copying a property
            // whose value is the String62 text sets _auto to true.
            _auto = ((PropertyDecimalPlaces)other).IsAuto();
        }

        [Browsable(false)]
        public Boolean Auto
        {
            get { return IsAuto(); }
            // After setting false, the getter still reports true while _value holds the String62
            // text.
            set { _auto = value; }
        }

        private bool IsAuto()
        {
            // The text test runs before the flag: a matching string returns true whatever _auto
            // holds, and any other string or a non-string falls back to _auto.
            if (_value is string value)
                if (string.Equals(value, Properties.Resources.String62, StringComparison.CurrentCulture) ||
                    string.Equals(value, Properties.Resources.ResourceManager.GetString("String62", CultureInfo.GetCultureInfo("ru-RU")))) return true;

            return _auto;
        }

        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(PropertyDecimalPlacesConverter))]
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
            return new PropertyDecimalPlacesSnapshot(CreatElementPropertySnapshot(), _value, IsAuto());
        }

        #region ISerializable Members
        
        protected override void InitializePropertiesFromSnapshot(BaseElementPropertySnapshot snapshot)
        {
            if (!(snapshot is PropertyDecimalPlacesSnapshot decimalPlacesSnapshot))
                throw new InvalidOperationException();

            _value = decimalPlacesSnapshot.Value;
            _auto = decimalPlacesSnapshot.Auto;
        }

        #endregion
    }
}
