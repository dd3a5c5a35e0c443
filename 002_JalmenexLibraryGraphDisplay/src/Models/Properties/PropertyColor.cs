/*
 * A color property for the PropertyGrid. The constructor turns a string default into a Color by
 * name. The Value getter resolves a string default lazily: first as a known color name, and
 * otherwise as four comma-separated parts passed to Color.FromArgb. It stores the result in both
 * DefaultValue and _value. Value is edited through ColorEditor, and the setter passes only changed
 * values on to SetValue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;
using Jalmenex.LibraryGraphDisplay.Properties;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties
{
    /// <summary>
    /// Color property.
    /// </summary>
    [Serializable]
    internal sealed class PropertyColor : BasePropertyElement
    {
        #region Constructors

        /// <summary>
        /// Constructor for PropertyColor.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="typeProperty">Variable type.</param>
        public PropertyColor(string name, VariableType typeProperty) : base(name, typeProperty)
        {
            // A string default is turned into a Color by name once, at construction, so later
            // reads of DefaultValue see a Color.
            if (DefaultValue is string)
            {
                DefaultValue = Color.FromName(DefaultValue.ToString());
            }
        }

        /// <summary>
        /// Copy constructor for PropertyColor.
        /// </summary>
        public PropertyColor(BasePropertyElement other) : base(other)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property value.
        /// </summary>
        [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
        public override object Value
        {
            get
            {
                // The conversion runs only while _value holds no Color and the default is still a
                // string; after it, both fields hold the resolved Color and the getter just
                // returns _value.
                if (!(_value is Color) && DefaultValue is string)
                {
                    Color color = Color.FromName(DefaultValue.ToString());
                    // Color.FromName gives all four channels zero for a name it does not know, so
                    // an all-zero result means the string is parsed as four parts instead.
                    if ((color.A == 0) && (color.R == 0) && (color.G == 0) && (color.B == 0))
                    {
                        var arrayColor = DefaultValue.ToString().Split(',');
                        if (arrayColor.Length != 4)
                        {
                            throw new ArgumentException(Resources.ErrorColorName);
                        }

                        // Each part loses its first two characters before Int32.Parse, which
                        // throws if what is left is not an integer; the parts go to Color.FromArgb
                        // as alpha, red, green, blue.
                        for (var i = 0; i <= 3; i++)
                        {
                            arrayColor[i] = arrayColor[i].Remove(0, 2);
                        }

                        DefaultValue = Color.FromArgb(Int32.Parse(arrayColor[0]),
                            Int32.Parse(arrayColor[1]),
                            Int32.Parse(arrayColor[2]),
                            Int32.Parse(arrayColor[3]));
                    }
                    else
                    {
                        DefaultValue = color;
                    }

                    _value = DefaultValue;
                }

                return _value;
            }
            set
            {
                // Assigning an equal value does nothing; only a change reaches SetValue.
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
            // By the ShouldSerialize convention, false tells designers the value needs no
            // persisting.
            return false;
        }

        #endregion
    }
}
