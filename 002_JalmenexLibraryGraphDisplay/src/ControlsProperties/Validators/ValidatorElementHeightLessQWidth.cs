/*
 * Caps a proposed height at half the control's current width and writes it back as a uint; parents
 * that are not VisualControlModel are ignored.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Валидатор обеспечивает проверку допустимых значений высоты графического элемента управления,
    /// задавая значение высоты меньше половинной ширины
    /// </summary>
    [Serializable]
    internal sealed class ValidatorElementHeightLessQWidth : BasePropertyValidator
    {
        public ValidatorElementHeightLessQWidth(BasePropertyValidator? next = null) : base(next)
        {

        }

        protected override void CheckValue(ref object newHeight, IControl parent)
        {
            var control = parent as LibraryGraphDisplay.Editors.Graphic.VisualControlModel;
            if (control == null)
                return;

            // Convert.ToUInt32 throws for negative or non-numeric input, and nothing here catches
            // it.
            uint height = Convert.ToUInt32(newHeight);
            double width = control.Width;

            // Example: width 25 and height 20 give 12, since half the width, 12.5, is truncated.
            if (height - 0.5 * width > 0.001)
            {
                height = (uint)(0.5 * width);
            }

            newHeight = height;
        }
    }
}
