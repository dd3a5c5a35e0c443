/*
 * Validates a new element size and writes it straight onto the parent model. Values bound to a
 * variable pass through without checks. Any other size must fit on screen from the current
 * coordinates in both directions. It then becomes the parent's width, with a minimum of 10, and
 * the height is derived from it through the parent's aspect ratio. The incoming value is left as
 * given.
 */
using System;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;


namespace Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators
{
    /// <summary>
    /// Validator for aspect ratio.
    /// </summary>
    [Serializable]
    internal sealed class ValidatorAspectRatio : BasePropertyValidator
    {
        /// <summary>
        /// Constructor for ValidatorAspectRatio.
        /// </summary>
        /// <param name="next">Next validator.</param>
        public ValidatorAspectRatio(BasePropertyValidator next = null) : base(next)
        {
        }

        /// <summary>
        /// Virtual method for checking value. Realized by each validator class upon which very.
        /// </summary>
        /// <param name="newValue">New size.</param>
        /// <param name="parent">Parent element's model. It is used for getting access to other properties.</param>
        protected override void CheckValue(ref object newValue, VisualElementModel parent)
        {
            if (newValue is IVariableDescriptor)
            {
                return;
            }

            double aspectRatio = parent.AspectRatio;
            double coord_x= parent.CoordinateX;
            double coord_y = parent.CoordinateY;
            // Convert.ToUInt16 throws for values outside 0..65535; the same number serves as both
            // the width and the fallback height.
            uint newSize = Convert.ToUInt16(newValue);
            uint width = newSize;

            // The size is rejected unless both coordinates are non-negative and it fits from them
            // to the right and bottom screen edges.
            if (!((coord_x >= 0) && (coord_y >= 0) && (newSize <= VisualizationAdapter.ScreenWidth - coord_x) &&
                  (width <= VisualizationAdapter.ScreenHeight - coord_y)))
            {
                throw new ArgumentOutOfRangeException();
            }
            if (coord_x >= 0)
            {
                if (newSize <= VisualizationAdapter.ScreenWidth - coord_x)
                {
                    // Sizes under 10 become 10 and X moves left by the shortfall, never below 0:
                    // size 4 at X 50 gives width 10 at X 44.
                    if (newSize < 10)
                    {
                        uint dif = 10 - newSize;
                        parent.Width = 10;
                        parent.CoordinateX = (uint) Math.Max(0, coord_x - dif);
                    }
                    else
                    {
                        parent.Width = newSize;
                        parent.CoordinateX = (uint) coord_x;
                    }
                }
            }
            else
            {
                return;
            }
            if (coord_y >= 0)
            {
                if (width <= VisualizationAdapter.ScreenHeight - coord_y)
                {
                    // Height is set after Width, so it uses the clamped width; a ratio with
                    // magnitude 0.01 or less counts as no ratio.
                    if (width < 10)
                    {
                        uint dif = 10 - width;
                        if (Math.Abs(aspectRatio) > 0.01)
                        {
                            // The cast truncates: width 10 with ratio 0.55 gives height 5.
                            parent.Height = (uint)(parent.Width * aspectRatio);
                        }
                        else
                        {
                            parent.Height = 10;
                        }
                        // Y moves up by the same shortfall as X, never below 0.
                        parent.CoordinateY = (uint) Math.Max(0, coord_y - dif);
                    }
                    else
                    {
                        if (Math.Abs(aspectRatio) > 0.01)
                        {
                            parent.Height = (uint) (parent.Width * aspectRatio);
                        }
                        else
                        {
                            parent.Height = width;
                        }
                        parent.CoordinateY = (uint) coord_y;
                    }
                }
            }
        }
    }
}
