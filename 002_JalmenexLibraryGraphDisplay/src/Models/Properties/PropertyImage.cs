using System;
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties
{
    /// <summary>
    /// Image property.
    /// </summary>
    [Serializable]
    internal sealed class PropertyImage : BasePropertyElement
    {
        #region Constructors

        /// <summary>
        /// Constructor for PropertyImage.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="typeProperty">Variable type.</param>
        public PropertyImage(string name, VariableType typeProperty) : base(name, typeProperty)
        {
            // As with ids, the image default is kept as a Guid. A string default is parsed once
            // here, and a malformed one throws FormatException.
            if (DefaultValue is string)
            {
                DefaultValue = new Guid(DefaultValue as string);
            }

            _formatterType = GraphicInterfaces.FormatterType.ImageFormatter;
        }

        /// <summary>
        /// Check whether the value should be set up.
        /// </summary>
        /// <returns>True if the value is set difined by the user, false otherwise.</returns>
        public override bool ShouldSerializeValue()
        {
            // Always false, so by the ShouldSerialize naming convention the designer never treats
            // Value as changed from its default.
            return false;
        }

        /// <summary>
        /// Copy constructor for PropertyImage.
        /// </summary>
        public PropertyImage(BasePropertyElement other) : base(other)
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
                if (Equals(_value, value))
                {
                    return;
                }
                
                SetValue(value, true);
            }
        }

        #endregion
    }
}
