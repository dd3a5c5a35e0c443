/*
 * Tick settings, with tick length kept as a fraction of the radius. LengthInPercent accepts 0 to
 * 100 and throws otherwise. It stores the fraction and raises LengthProportionChanged only when
 * the value changes, so SpeedometerProperties can recompute LengthInPixel.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties
{
    internal class SpeedometerTicksProperties
    {
        private double _lengthProportion;

        public double LengthInPercent
        {
            get { return _lengthProportion * 100d; }
            set
            {
                if (value < 0 || value > 100)
                {
                    throw new ArgumentOutOfRangeException(nameof(LengthInPercent), "Value can be between 0 and 100");
                }

                double proportion = value / 100d;

                if (proportion != _lengthProportion)
                {
                    _lengthProportion = proportion;
                    LengthProportionChanged?.Invoke();
                }
            }
        }

        public double LengthProportion => _lengthProportion;

        public double LengthInPixel { get; set; }

        /// <summary>
        /// Rounds up, so 12.1 pixels becomes 13.
        /// </summary>
        public int RoundedLengthInPixel => (int)Math.Ceiling(LengthInPixel);

        public int Thickness { get; set; }

        public int MajorCount { get; set; }

        public int AdditionalCount { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>
        /// Additional ticks fill each gap between consecutive majors: 3 majors with 4 additional
        /// give 3 + 2 * 4 = 11 ticks, and MajorStep 5 puts majors at indices 0, 5 and 10.
        /// </summary>
        public int AllCount => MajorCount + (MajorCount - 1) * AdditionalCount;

        public int MajorStep => AdditionalCount + 1;

        public event Action LengthProportionChanged;
    }
}
