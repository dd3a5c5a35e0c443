/*
 * Lines a group of editor controls up on one shared edge or centre line of the group's current
 * bounding box. Each method measures the box with GetDimensions and changes only CoordinateY
 * (bottom, centre, top) or only CoordinateX (right, middle, left) on each control. It then
 * measures again and returns the new box.
 */
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using System.Collections.Generic;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Alignment operations for groups of visual controls
    /// </summary>
    internal static class AlignmentFunctions
    {
        internal static Rect AlignControlsByBottom(IEnumerable<VisualControlViewModel> controls)
        {
            // The box is taken once, before any control moves, so every control is aligned against
            // the same edges. The sequence is enumerated three times, so it must yield the same
            // objects each time.
            var rectangle = controls.GetDimensions();
            
            // Example: controls at Y=10 with height 20 and Y=40 with height 10 give Bottom 50, so
            // they move to Y=30 and Y=40.
            controls.ForEach(c => c.CoordinateY = (rectangle.Bottom - c.Height));

            return controls.GetDimensions();
        }
        
        internal static Rect AlignControlsByCenter(IEnumerable<VisualControlViewModel> controls)
        {
            var rectangle = controls.GetDimensions();

            // This is half the box height. For a box from Y=10 to 50 it is 20, so a control of
            // height 20 lands at 10+20-10 = 20.
            var center = rectangle.Height / 2.0;
            
            controls.ForEach(c => c.CoordinateY = (rectangle.Y + center - c.Height/2));

            return controls.GetDimensions();
        }
        
        internal static Rect AlignControlsByTop(IEnumerable<VisualControlViewModel> controls)
        {
            var rectangle = controls.GetDimensions();

            controls.ForEach(c => c.CoordinateY = rectangle.Y);

            return controls.GetDimensions();
        }
        
        internal static Rect AlignControlsByRight(IEnumerable<VisualControlViewModel> controls)
        {
            var rectangle = controls.GetDimensions();
            
            controls.ForEach(c => c.CoordinateX = (rectangle.Right - c.Width));

            return controls.GetDimensions();
        }
        
        internal static Rect AlignControlsByMiddle(IEnumerable<VisualControlViewModel> controls)
        {
            var rectangle = controls.GetDimensions();

            var center = rectangle.Width / 2.0;
            
            // This centres horizontally: each control's midpoint is placed at the box's X plus
            // half the box width.
            controls.ForEach(c => c.CoordinateX = (rectangle.X + center - c.Width/2));

            return controls.GetDimensions();
        }
        
        internal static Rect AlignControlsByLeft(IEnumerable<VisualControlViewModel> controls)
        {
            var rectangle = controls.GetDimensions();
            
            controls.ForEach(c => c.CoordinateX = rectangle.X);

            return controls.GetDimensions();
        }
    }
}
