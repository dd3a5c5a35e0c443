/*
 * Clamps a visual control's cell height to between 1 and the current screen height from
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
    internal sealed class CellHeightValidator : BasePropertyValidator
    {
        public CellHeightValidator(BasePropertyValidator next)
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

            uint screenHeight = VisualizationAdapter.ScreenHeight;
            double validatableValue = ToDouble(newValue, 1, screenHeight);

#pragma warning disable IDE0059 // Unnecessary assignment of a value
            try
            {
                // Example with a 480-pixel screen: 600 becomes the uint 480, and 0.5 becomes the
                // int 1.
                if (validatableValue > screenHeight)
                {
                    newValue = screenHeight;
                }
                if (validatableValue < 1)
                {
                    newValue = 1;
                }
            }
            catch (Exception)
            {
                throw new InvalidOperationException(string.Format(Resources.ErrorValueRange, 1, screenHeight));
            }
#pragma warning restore IDE0059 // Unnecessary assignment of a value
        }
    }
}
