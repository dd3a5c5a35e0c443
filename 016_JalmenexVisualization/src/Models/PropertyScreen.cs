/*
 * Holds a screen's name, tagged with category and display-name attributes, and can clone itself
 * into a new instance carrying the same name.
 */
using System;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.Windows.Forms;
using Jalmenex.Visualization.Attributes;
using System.Diagnostics.CodeAnalysis;
using Nevron.Diagram;
using Nevron.Dom;

using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.Models
{
    sealed class PropertyScreen : ICloneable
    {
        private string name;

        [MyCategory("String1")]
        [MyDisplayName("String2")]
        public string Name
        {
            get { return name; }
            set { name = value; } 
        }

        public object Clone()
        {
            // Only the name field is copied into the instance created from the runtime type.
            PropertyScreen propObj = (PropertyScreen)Activator.CreateInstance(this.GetType());
            propObj.name = this.name;
            return propObj;
        }
    }
}
