using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;
using Jalmenex.LibraryGraphDisplay.Properties;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorMinMinMax : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorMinMinMax.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorMinMinMax(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newMin">New minimum.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newMin, VisualElementModel parent)
        {
            if (newMin is IVariableDescriptor)
            {
                return;
            }

            // Conversion runs before the MaxValue lookup, so a negative or non-numeric minimum
            // throws even without a maximum.
            uint min = Convert.ToUInt32(newMin);
            BasePropertyElement max = parent.GetProperty("MaxValue");
            // An element without a MaxValue property accepts any minimum.
            if (max == null || max.Value is IVariableDescriptor)
            {
                return;
            }

            uint maxValue = Convert.ToUInt32(max.Value);
            // The order is strict: with max 100, 99 passes and 100 throws MinMoreMax. newMin keeps
            // its original object.
            if (min >= maxValue)
            {
                throw new ArgumentException(Resources.MinMoreMax);
            }
        }
    }
}
