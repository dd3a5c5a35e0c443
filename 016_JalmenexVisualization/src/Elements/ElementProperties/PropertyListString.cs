/*
 * A property pairing a value with a list of strings keyed by ushort. The value is either a plain
 * number or a variable reference; a reference read back from a snapshot, or a Guid passed to
 * ByTransitionCondition, becomes a NonResolvedProperty placeholder and raises a
 * VariableReferenceNotResolvedEvent carrying the id, a selector for _value, the property and its
 * default. Snapshots flatten the dictionary into parallel key and value arrays, and restoring zips
 * them back together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.Events;
using Jalmenex.Visualization.Helper;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    [Serializable]
    sealed class PropertyListString : BasePropertyElement
    {
        public PropertyListString(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
            // A fresh property starts with the single entry of key 0 mapped to the String4 text,
            // which ShouldSerializeStringList treats as the default.
            _values = new Dictionary<ushort, string> { { 0, Properties.Resources.String4 } };
        }

        public PropertyListString(BasePropertyElement other)
            : base(other)
        {
            var otherStaticEnum = (PropertyListString) other;
            // Copies the entries into a new dictionary, so later edits to either list do not reach
            // the other.
            _values = new Dictionary<ushort, string>(otherStaticEnum._values);
        }

        private Dictionary<ushort, string> _values;

        [MyDisplayName("String65")]
        [MyDescription("String66")]
        [Editor(typeof(PropertyListStringEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropertyListStringConverter))]
        public Dictionary<ushort, string> StringList
        {
            get { return _values; }
            set { _values = value; }
        }

        private bool ShouldSerializeStringList() 
        {
            // Serialize unless the list holds exactly the one default entry. An empty list is
            // serialized, and so is a single entry whose key is not 0.
            return _values.Count != 1 || !_values.TryGetValue(0, out var first) || !Equals(Properties.Resources.String4, first);
        }


        #region Construct by parameter

        internal PropertyListString(Dictionary<ushort, string> values, VariableType typeProperty)
            : base(string.Empty, typeProperty)
        {
            // Keeps the caller's dictionary itself, so changes the caller makes afterwards show in
            // this property.
            _values = values;
        }

        internal static PropertyListString ByTransitionCondition(Dictionary<ushort, string> values, VariableType typeProperty, object value)
        {
            var result = new PropertyListString(values, typeProperty);
            // A ButtonEvent is stored as given, a Guid becomes an unresolved placeholder, and any
            // other type throws NotSupportedException.
            result._value = value switch
            {
                ButtonEvent _ => value,
                Guid variableUId => FromVariableUId(variableUId, result),
                _ => throw new NotSupportedException(),
            };

            return result;
        }
        #endregion

        #region Implement properties

        private static NonResolvedProperty FromVariableUId(Guid variableUId, PropertyListString property)
        {
            DomainEvents.Raise(new VariableReferenceNotResolvedEvent(variableUId, pv => pv._value, property,
                property.DefaultValue));
            return new NonResolvedProperty();
        }

        [Editor(typeof(PropertyVariableEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(PropertyVariableConverter))]
        public override object Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value)) return;

                SetValue(value, true);
            }
        }

        private bool ShouldSerializeValue()
        {
            // Compares with DefaultValue directly instead of going through IsValueDefault.
            return !Equals(_value, DefaultValue);
        }
        
        public override BaseElementPropertySnapshot CreateSnapshot()
        {
            // Keys and Values of one unchanged Dictionary enumerate in matching order, so the
            // snapshot arrays line up by index.
            return new PropertyListStringSnapshot(
                CreatElementPropertySnapshot(),
                PropertyValueObject<ushort>.FromElementPropertyValue(_value),
                _values.Keys,
                _values.Values);
        }

        protected override void InitializePropertiesFromSnapshot(BaseElementPropertySnapshot snapshot)
        {
            if (!(snapshot is PropertyListStringSnapshot listSnapshot))
                throw new InvalidOperationException();

            // A stored reference id wins over the number; otherwise the ushort read from the
            // snapshot is boxed into _value.
            _value = listSnapshot.PropertyValue.IsVariableReferenceDefined()
                ? FromVariableUId(listSnapshot.PropertyValue.VariableId, this)
                : listSnapshot.PropertyValue.Value;
            // Pairs key i with value i, e.g. keys [0, 3] and values ["Off", "On"] give {0: "Off",
            // 3: "On"}; a repeated key makes ToDictionary throw ArgumentException, and a shorter
            // value array throws IndexOutOfRangeException.
            _values = listSnapshot.StringListKeys.Select((item, i) => (item, listSnapshot.StringlistValues[i])).ToDictionary(item => item.Item1, item => item.Item2);
        }
        #endregion
    }
}
