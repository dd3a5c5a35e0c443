/*
 * Stores a constant of the element's variable type, edited in the property grid through the value
 * converter. A snapshot copies the raw value, and restoring puts it straight back into _value; for
 * Float properties a legacy float converter is offered to the base for deserialization.
 */
using System;
using System.ComponentModel;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Helper;
using Jalmenex.Visualization.Serialization;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    [Serializable]
    sealed class PropertyConstantValue : BasePropertyElement
    {
        public PropertyConstantValue(string name, VariableType typeProperty)
            : base(name, typeProperty) {}

        public PropertyConstantValue(BasePropertyElement other)
            : base(other) {}

        [TypeConverter(typeof(PropertyGridValueConverter))]
        public override object Value
        {
            get { return _value; }
            set { 
                if (Equals(_value, value)) return;

                SetValue(value, true);
            }
        }

        /// <summary>
        /// ElementPropertyDescriptor finds this private method by reflection under the name
        /// ShouldSerializeValue; true means the value differs from its default.
        /// </summary>
        private bool ShouldSerializeValue()
        {
            return !IsValueDefault();
        }

        public override BaseElementPropertySnapshot CreateSnapshot()
        {
            return new PropertyConstantSnapshot(CreatElementPropertySnapshot(), _value);
        }

        #region ISerializable Members

        protected override void InitializePropertiesFromSnapshot(BaseElementPropertySnapshot snapshot)
        {
            if (!(snapshot is PropertyConstantSnapshot propertySnapshot))
                throw new InvalidOperationException();
            
            _value = propertySnapshot.Value;
        }

        /// <summary>
        /// The cast gives both branches of the conditional one type; any variable type other than
        /// Float gets null.
        /// </summary>
        protected override PropertyDeserializationValueConverter DeserializationConverter => TypeProperty == VariableType.Float
            ? new LegacyFloatPropertyDeserializationValueConverter()
            : (PropertyDeserializationValueConverter) null;

        #endregion
    }
}
