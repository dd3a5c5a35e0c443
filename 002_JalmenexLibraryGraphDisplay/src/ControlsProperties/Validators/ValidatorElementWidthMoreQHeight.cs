/*
 * Raises a proposed width to at least twice the control's current height and writes it back as a
 * uint; other parents are ignored.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ValidatorElementWidthMoreQHeight : BasePropertyValidator
    {
        public ValidatorElementWidthMoreQHeight(BasePropertyValidator? next = null) : base(next)
        {

        }

        protected override void CheckValue(ref object newWidth, IControl parent)
        {
            var control = parent as LibraryGraphDisplay.Editors.Graphic.VisualControlModel;
            if (control == null)
                return;

            uint width = Convert.ToUInt32(newWidth);
            double height = control.Height;
            // The uint is widened to double, so the subtraction cannot wrap around; height 10
            // turns width 15 into 20, while 25 stays.
            if (width - 2 * height < 0.001)
            {
                width = (uint)(2 * height);
            }

            newWidth = width;
        }
    }
}
