/*
 * Caps a corner radius at half the smaller side of a VisualControlModel; other parents are
 * ignored.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    public class ValidatorElementCornerRadius: BasePropertyValidator
    {
        public ValidatorElementCornerRadius(BasePropertyValidator? next):base(next)
        {
        }

        protected override void CheckValue(ref object newValue, IControl parent)
        {
            if (parent is not VisualControlModel model)
                return;

            ushort maxRadius = (ushort) (Math.Min(model.Width, model.Height) / 2);
            // Parsing fails for text that is not a whole number from 0 to 65535, such as -1 or
            // 2.5, and that failure throws.
            if (!ushort.TryParse(newValue.ToString(), out var radius))
            {
                throw new ArgumentException(string.Format(Properties.Resources.ErrorValueRange, 0, maxRadius));
            }

            // A 50 by 30 control gives maxRadius 15; a radius within the limit is left in its
            // original boxed type rather than the parsed ushort.
            if (radius > maxRadius)
            {
                newValue = maxRadius;
            }
        }
    }
}
