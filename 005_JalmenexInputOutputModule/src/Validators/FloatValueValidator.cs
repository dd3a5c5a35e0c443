/*
 * Rejects a float outside the inclusive range min to max by throwing OverflowException, whose
 * message joins two resource strings with a break.
 */
using System;

namespace Jalmenex.InputOutputModule.Validators
{
    internal sealed class FloatValueValidator
    {
        internal static void Check(float newValue, float min, float max)
        {
            // Equal bounds still pass, and NaN passes because both comparisons are false.
            if ((newValue < min)
                || (newValue > max))
                throw new OverflowException(Properties.Resources.String26 + "<br/><br/>"
                    + string.Format(Properties.Resources.String27, min, max));
        }
    }
}
