using System;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
    /// <summary>
    /// Represents a property of a control.
    /// </summary>
    [Serializable]
    public class PropertyImageControl : BasePropertyElement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyImageControl" /> class.
        /// </summary>
        /// <param name="name">The property name.</param>
        /// <param name="typeProperty">The property variable type.</param>
        public PropertyImageControl(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
            // The value is never null after construction. A copied property starts with empty data
            // instead of sharing the other's value.
            _value = new ImageControlData();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyImageControl" /> class.
        /// </summary>
        /// <param name="other">The property objects to copy.</param>
        public PropertyImageControl(BasePropertyElement other) : base(other)
        {
            _value = new ImageControlData();
        }

        /// <summary>
        /// The property value.
        /// </summary>
        public override object Value
        {
            get => _value;

            // Assignment goes through SetValue with both flags set, the same pattern used
            // elsewhere with useConverter and forceUpdate.
            set => SetValue(value, true, true);
        }

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <value>
        /// The image.
        /// </value>
        [Browsable(false)]
        public ImageControlData ImageData => Value as ImageControlData ?? new ImageControlData();
    }
}
