/*
 * Estimates slot display memory as the largest cost of any single screen. A screen costs the fixed
 * sizes of its interactive elements plus 48 per transition, and the second figure is always zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators
{
    public class CalculateSlotDisplayResourceService: ICalculateDisplayResourcesService
    {
        private const int TransitionSize = 48;
        
        public MemoryUsageData CalculateMemoryUsage(IVisualizationRoot root)
        {
            // The root must have at least one screen, because Max on an empty sequence throws
            // InvalidOperationException.
            var maxScreensSize = root.Screens.Select(CalculateScreenSize).Max();

            return new MemoryUsageData(maxScreensSize, 0);
        }

        public static int CalculateScreenSize(IGraphicScreen screen)
        {
            // Example: one toggle, one other control and two transitions give 32 + 88 + 2 × 48 =
            // 216.
            return CalculateControlsSize(screen.InteractiveElements) + CalculateTransitionsSize(screen.Transitions);
        }

        public static int CalculateControlsSize(IEnumerable<IControl> controls)
        {
            return controls.Select(c => GetControlSize(c.Name)).Sum();
        }

        public static int CalculateTransitionsSize(IEnumerable<ITransition> transitions)
        {
            return transitions.Count() * TransitionSize;
        }

        static int GetControlSize (string type)
        {
            // Sizes are matched on the control's Name by exact, case-sensitive comparison, and any
            // name not listed falls through to 88.
            switch (type)
            {
                case "Jalmenex.LibraryGraphDisplay.Models.ButtonModel": return 0;
                case "Jalmenex.LibraryGraphDisplay.Models.ToggleModel": return 32;
            }

            return 88;
        }
    }
}
