/*
 * Clamps a visual control's cell width to between 1 and the current screen width from
 * VisualizationAdapter. Out-of-range entries are replaced by the bound they cross, and values
 * already in range keep their original object.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;
using System;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class CellWidthValidator : BasePropertyValidator
    {
        public CellWidthValidator(BasePropertyValidator next) 
            : base(next)
        {
        }

        protected override void CheckValue(ref object newValue, IControl parent)
        {
            // Parents that are not visual control models are left untouched.
            if (!(parent is VisualControlModel))
            {
                return;
            }
            uint screenWidth = VisualizationAdapter.ScreenWidth;
            double validatableValue = ToDouble(newValue, 1, screenWidth);

#pragma warning disable IDE0059 // Unnecessary assignment of a value
            try
            {
                // Example with an 800-pixel screen: 1000 becomes the uint 800, and 0 becomes the
                // int 1.
                if (validatableValue > screenWidth)
                {
                    newValue = screenWidth;
                }
                if (validatableValue < 1)
                {
                    newValue = 1;
                }
            }
            catch (Exception)
            {
                throw new InvalidOperationException(string.Format(Resources.ErrorValueRange, 1, screenWidth));
            }
#pragma warning restore IDE0059 // Unnecessary assignment of a value
        }
    }
}
