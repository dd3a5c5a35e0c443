/*
 * Settings for the alarm arcs: stroke thickness, visibility, and the four limits the calculator
 * turns into LoLo, Low, High and HiHi segment borders.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties
{
    internal class SpeedometerSegmentsProperties
    {
        public int Thickness { get; set; }

        public double AlarmLoLoLimitation { get; set; }

        public double AlarmLowLimitation { get; set; }

        public double AlarmHighLimitation { get; set; }

        public double AlarmHiHiLimitation { get; set; }

        public bool IsVisible { get; set; }
    }
}
