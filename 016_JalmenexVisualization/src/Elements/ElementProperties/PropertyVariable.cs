/*
 * A boolean property that may instead refer to a variable, edited with the variable editor and
 * converter. Snapshots turn _value into a pair of a bool and a variable id. Restoring a reference
 * yields a NonResolvedProperty placeholder and raises an event naming the id, a selector for
 * _value, this property and its default, while a plain entry restores the bool.
 */
using System;
using System.ComponentModel;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.Events;
using Jalmenex.Visualization.Helper;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    [Serializable]
    sealed class PropertyVariable : BasePropertyElement
    {
        public PropertyVariable(string name, VariableType typeProperty)
            : base(name, typeProperty) { }

        public PropertyVariable(BasePropertyElement other)
            : base(other) { }

        [Editor(typeof(PropertyVariableEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(PropertyVariableConverter))]
        public override object Value
        {
            get { return _value; }
            set { 
                if (Equals(_value, value)) return;

                SetValue(value, true);
            }
        }

        /// <summary>
        /// ElementPropertyDescriptor finds this private method by reflection through its name.
        /// </summary>
        private bool ShouldSerializeValue()
        {
            return !IsValueDefault();
        }

        protected override void InitializePropertiesFromSnapshot(BaseElementPropertySnapshot snapshot)
        {
            if (!(snapshot is PropertyVariableSnapshot variableSnapshot))
                throw new InvalidOperationException();

            _value = variableSnapshot.PropertyValue.IsVariableReferenceDefined()
                ? FromVariableUId(variableSnapshot.PropertyValue.VariableId)
                : variableSnapshot.PropertyValue.Value;
            return;

            NonResolvedProperty FromVariableUId(Guid variableUId)
            {
                DomainEvents.Raise(new VariableReferenceNotResolvedEvent(variableUId, p => p._value, this, DefaultValue));
                return new NonResolvedProperty();
            }

        }

        public override BaseElementPropertySnapshot CreateSnapshot()
        {
            bool boolValue;
            Guid variableReferenceId;
            switch (_value)
            {
                case IVariableDescriptor valueVariableDescriptor:
                    variableReferenceId = valueVariableDescriptor.UniqueId;
                    // The flag set here is not read back on restore, since a defined reference
                    // takes precedence there.
                    boolValue = true;
                    break;
                default:
                    // Parses the value's text: "True" or "false" in any letter case give that
                    // bool, while null, "1" or any other text fail TryParse and give false.
                    boolValue = bool.TryParse(_value?.ToString(), out bool parsed) & parsed;
                    variableReferenceId = Guid.Empty;
                    break;
            }
            
            return new PropertyVariableSnapshot(CreatElementPropertySnapshot(), new PropertyValueObject<bool>(boolValue, variableReferenceId));
        }

    }
}
