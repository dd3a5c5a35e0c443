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
    internal sealed class ValidatorMaxMinMax : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorMaxMinMax.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorMaxMinMax(BasePropertyValidator next = null) : base(next)
        {
        }
        
        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newMax">New maximum.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newMax, VisualElementModel parent)
        {
            if (newMax is IVariableDescriptor)
            {
                return;
            }

            // Conversion runs before the MinValue lookup, so a negative or non-numeric maximum
            // throws even on elements without a minimum.
            uint max = Convert.ToUInt32(newMax);
            BasePropertyElement min = parent.GetProperty("MinValue");
            // An element without a MinValue property accepts any maximum.
            if (min == null)
            {
                return;
            }

            // The order is strict: with min 10 the maximum must be at least 11. newMax is never
            // rewritten, only accepted or refused.
            if (Convert.ToUInt32(min.Value) >= max)
            {
                throw new ArgumentException(Resources.MaxLessMin);
            }
        }
    }
}
