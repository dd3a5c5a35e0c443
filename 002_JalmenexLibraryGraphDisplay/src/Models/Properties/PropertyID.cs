using System;
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties
{
    /// <summary>
    /// Property describing element's id.
    /// </summary>
    [Serializable]
    internal sealed class PropertyID : BasePropertyElement
    {
        #region Constructors

        /// <summary>
        /// Constructor for PropertyId.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="typeProperty">Variabe type/</param>
        public PropertyID(string name, VariableType typeProperty) : base(name, typeProperty)
        {
            // A string default is parsed into a Guid once here, so later code always sees a Guid
            // default. A malformed string makes the Guid constructor throw FormatException and the
            // property cannot be built.
            if (DefaultValue is string)
            {
                DefaultValue = new Guid(DefaultValue as string);
            }
            
            _formatterType = GraphicInterfaces.FormatterType.IdFormatter;
        }

        /// <summary>
        /// Copy constructor for PropertyID.
        /// </summary>
        public PropertyID(BasePropertyElement other) : base(other)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property value.
        /// </summary>
        [Browsable(false)]
        public override object Value
        {
            get { return _value; }
            set
            {
                // Equals(object, object) handles null and compares boxed Guids by value, so
                // assigning the same id again never reaches SetValue.
                if (Equals(_value, value))
                {
                    return;
                }
                
                SetValue(value, true);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Check whether the value should be set up.
        /// </summary>
        /// <returns>True if the value is set difined by the user, false otherwise.</returns>
        public override bool ShouldSerializeValue()
        {
            return false;
        }

        #endregion
    }
}
