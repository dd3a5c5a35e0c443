/*
 * Needle settings; Height is derived by SpeedometerProperties, and a null CurrentValue makes the
 * calculator point the needle mid-range.
 */
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties
{
    internal class SpeedometerNeedleProperties
    {
        public Color Foreground { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public double? CurrentValue { get; set; }

        public bool IsVisible { get; set; }
    }
}
