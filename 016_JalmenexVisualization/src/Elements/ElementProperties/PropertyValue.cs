/*
 * An integer-valued property that may instead refer to a variable, edited through the value editor
 * and converter. Snapshots reduce the value to an int or a variable id; restoring a reference puts
 * a NonResolvedProperty placeholder into _value and raises an event with the id, a selector for
 * _value, this property and its default.
 */
using System;
using System.Drawing.Design;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.Events;
using Jalmenex.Visualization.Helper;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    [Serializable]
    sealed class PropertyValue : BasePropertyElement
    {
        public PropertyValue(string name, VariableType typeProperty)
            : base(name, typeProperty) { }

        public PropertyValue(BasePropertyElement other)
            : base(other) { }
        
        [System.ComponentModel.Editor(typeof(PropertyValueEditor), typeof(UITypeEditor))]
        [System.ComponentModel.TypeConverter(typeof(PropertyGridValueConverter))]
        public override object Value
        {
            get { return _value; }
            set { 
                if (Equals(_value, value)) return;

                SetValue(value, true);
            }
        }

        public override BaseElementPropertySnapshot CreateSnapshot()
        {
            // A variable descriptor becomes its id with Value 0; anything else goes through
            // Convert.ChangeType, so a string "12" is stored as 12.
            return new PropertyValueSnapshot(CreatElementPropertySnapshot(), PropertyValueObject<int>.FromElementPropertyValue(_value));
        }

        #region ISerializable Members
        protected override void InitializePropertiesFromSnapshot(BaseElementPropertySnapshot snapshot)
        {
            if (!(snapshot is PropertyValueSnapshot value))
                throw new InvalidOperationException();
            
            _value = value.PropertyValue.IsVariableReferenceDefined()
                ? FromVariableUId(value.PropertyValue.VariableId)
                : value.PropertyValue.Value;
            return;

            // Declared after the return as a local function; it captures this, so the raised event
            // names this property.
            NonResolvedProperty FromVariableUId(Guid variableUId)
            {
                DomainEvents.Raise(new VariableReferenceNotResolvedEvent(variableUId, p => p._value, this, DefaultValue));
                return new NonResolvedProperty();
            }
        }
        #endregion
    }
}
