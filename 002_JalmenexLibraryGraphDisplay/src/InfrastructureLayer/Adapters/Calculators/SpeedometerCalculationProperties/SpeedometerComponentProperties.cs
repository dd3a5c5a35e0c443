/*
 * Holds the dial's geometry and value range: centre, radius, border thickness, start and end
 * angles and the minimum and maximum values. Setting Radius to a different value raises
 * RadiusChanged, which SpeedometerProperties uses to recompute tick length and needle height.
 */
using System;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties
{
    internal class SpeedometerComponentProperties
    {
        public const double FullCircleDegrees = 360d;

        private double _radius;

        public Point Center { get; set; }

        public double Radius
        {
            get
            {
                return _radius;
            }
            set
            {
                if (_radius != value)
                {
                    _radius = value;
                    RadiusChanged?.Invoke();
                }
            }
        }

        public double BorderThickness { get; set; }

        public double StartAngle { get; set; }

        public double EndAngle { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        public bool IsValueRangeMismatch { get; set; }

        public bool IsSector { get; set; }

        /// <summary>
        /// True only when the raw angles differ by exactly 360, e.g. -90 to 270; 0 to 359.9 is not
        /// looped.
        /// </summary>
        public bool IsLooped => EndAngle - StartAngle == FullCircleDegrees;

        public event Action RadiusChanged;
    }
}
