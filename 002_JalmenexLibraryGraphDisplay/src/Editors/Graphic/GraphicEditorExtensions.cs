/*
 * Computes the bounding rectangle of a set of editor controls, either from plain position and size
 * or, for rotatable controls, from the area they occupy. Both methods fold every control into a
 * running minimum left/top and maximum right/bottom, then build the result from those two corners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    public static class GraphicEditorExtensions
    {
        #region Навигация по областям

        public static Rect GetDimensions(this IEnumerable<VisualControlViewModel> controls)
        {
            // The minimums start at MaxValue and the maximums at 0. So an empty sequence yields a
            // rectangle spanning (0,0) to (MaxValue,MaxValue), and right and bottom never fall
            // below 0.
            double lX = double.MaxValue;
            double lY = double.MaxValue;
            double rX = 0;
            double rY = 0;
            foreach (var c in controls)
            {
                var dim = c.Dimension;
                // The left and top edges come from CoordinateX and CoordinateY, while the right
                // and bottom edges come from Dimension.
                lX = Math.Min(lX, c.CoordinateX);
                lY = Math.Min(lY, c.CoordinateY);
                rX = Math.Max(rX, dim.Right);
                rY = Math.Max(rY, dim.Bottom);
            }
            return new Rect(new Point(lX, lY), new Point(rX, rY));
        }


        public static Rect GetFullDimensions(this IEnumerable<VisualControlViewModel> controls)
        {
            double lX = double.MaxValue;
            double lY = double.MaxValue;
            double rX = 0;
            double rY = 0;
            foreach (var c in controls)
            {
                Rect dim;
                // Rotatable controls contribute PositionAreaDimension instead of Dimension, and
                // here all four edges are read from the chosen rectangle.
                if (c is IRotatableControl rot) dim = rot.PositionAreaDimension; else dim = c.Dimension;
                lX = Math.Min(lX, dim.Left);
                lY = Math.Min(lY, dim.Top);
                rX = Math.Max(rX, dim.Right);
                rY = Math.Max(rY, dim.Bottom);
            }
            return new Rect(new Point(lX, lY), new Point(rX, rY));
        }
        #endregion


    }
}
