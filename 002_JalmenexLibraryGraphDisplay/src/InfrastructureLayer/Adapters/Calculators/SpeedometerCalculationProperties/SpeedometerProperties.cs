/*
 * Bundles the component, tick, label, segment and needle settings for one dial and keeps two
 * derived values in step with them. Subscribing to RadiusChanged and LengthProportionChanged
 * reruns UpdateDependedProperties whenever the radius or tick proportion changes. The constructor
 * also runs it once, so the derived values are valid from the start.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties
{
    internal class SpeedometerProperties
    {
        public SpeedometerComponentProperties Component { get; }

        public SpeedometerTicksProperties Ticks { get; }

        public SpeedometerLabelsProperties Labels { get; }

        public SpeedometerSegmentsProperties Segments { get; }

        public SpeedometerNeedleProperties Needle { get; }

        public SpeedometerProperties(
            SpeedometerComponentProperties circle,
            SpeedometerTicksProperties ticks,
            SpeedometerLabelsProperties labels,
            SpeedometerNeedleProperties needle,
            SpeedometerSegmentsProperties segments)
        {
            Component = circle;
            Ticks = ticks;
            Labels = labels;
            Needle = needle;
            Segments = segments;

            Component.RadiusChanged += UpdateDependedProperties;
            Ticks.LengthProportionChanged += UpdateDependedProperties;

            UpdateDependedProperties();
        }

        private void UpdateDependedProperties()
        {
            double radius = Component.Radius;
            // Radius 100 with a proportion of 0.2 gives ticks of 20 pixels and a needle height of
            // 80.
            double ticksHeight = radius * (Ticks.LengthProportion);

            Ticks.LengthInPixel = ticksHeight;
            Needle.Height = radius - ticksHeight;
        }
    }
}
