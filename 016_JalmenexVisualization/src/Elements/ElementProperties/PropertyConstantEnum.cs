/*
 * Holds an enum-typed constant for an element: the edited value lives in the base _value, while a
 * separate T field is shown in the property grid through the enum converter. Snapshots carry
 * _value with the name of T, restoring reads only _value back, and the default test compares
 * values by their integer form.
 */
using System;
using System.ComponentModel;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Helper;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    [Serializable]
    sealed class PropertyConstantEnum<T> : BasePropertyElement
    {
        public PropertyConstantEnum(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
        }
        
        /// <summary>
        /// The base copy runs first; the cast then throws InvalidCastException when other is not a
        /// PropertyConstantEnum of the same T.
        /// </summary>
        public PropertyConstantEnum(BasePropertyElement other)
            : base(other)
        {
            _variableType = ((PropertyConstantEnum<T>)other)._variableType;
        }

        [RefreshProperties(RefreshProperties.All)]
        [TypeConverter(typeof(PropertyGridEnumConverter))]
        public T VariableType
        {
            get { return _variableType; }
            set { _variableType = value; }
        }

        private bool ShouldSerializeVariableType()
        {
            return !IsValueDefault();
        }

        [Browsable(false)]
        public override object Value
        {
            get { return _value; }
            set { 
                // An equal value returns here, so SetValue is reached only for a real change.
                if (Equals(_value, value)) return;

                SetValue(value, true);
            }
        }

        public override BaseElementPropertySnapshot CreateSnapshot()
        {
            return new PropertyEnumSnapshot(CreatElementPropertySnapshot(), _value, typeof(T).Name);
        }

        #region ISerializable Members

        T _variableType;
        protected override bool IsValueDefault()
        {
            // Compares integer forms, so an enum member whose underlying value is 2 matches a
            // default stored as int 2; Convert.ToInt32 turns null into 0, so a null value counts
            // as default when DefaultValue converts to 0.
            return Convert.ToInt32(_value) == Convert.ToInt32(DefaultValue);
        }

        protected override void InitializePropertiesFromSnapshot(BaseElementPropertySnapshot snapshot)
        {
            if (!(snapshot is PropertyEnumSnapshot enumSnapshot))
                throw new InvalidOperationException();

            _value = enumSnapshot.Value;
        }

        #endregion
    }
}
