/*
 * Computes drawing geometry for a speedometer dial: tick lines, value labels, alarm arcs and the
 * needle, written into caller-owned view-model objects. Each update method reads one
 * SpeedometerProperties bundle, takes the usable angle range from
 * NormalizeAngleRangeWithCompensation and maps values onto it linearly. Tick and label collections
 * are resized in place, reusing existing items and growing or shrinking only at the tail.
 * UpdateLabels reads the Angle, Value, IsMajor and IsVisible already written into the tick models,
 * so ticks must be updated first. When IsValueRangeMismatch is set, ticks, segments and the needle
 * are hidden rather than laid out.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators.SpeedometerCalculationProperties;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Calculators
{
    internal class SpeedometerComponentsCalculator
    {
        #region Fields and constants

        public const bool DynamicSizeFeatureToggle = true;

        private const double AdditionalTickLengthCoefficient = 2;

        /// <summary>
        /// ResizeCollection enforces this limit, so 12 majors with 20 additional ticks each (12 +
        /// 11 * 20 = 232) make UpdateTicksCollection throw.
        /// </summary>
        private const int MaxCollectionsCapacity = 221;

        private readonly SpeedometerComponentMathService _mathService;

        #endregion

        #region Constructors

        public SpeedometerComponentsCalculator(SpeedometerComponentMathService mathService)
        {
            _mathService = mathService;
        }
        #endregion

        /// <summary>
        /// Places AllCount ticks evenly over the compensated angle range, with values stepping
        /// evenly from MinValue to MaxValue; every MajorStep-th index is a major tick.
        /// </summary>
        public void UpdateTicksCollection(
            SpeedometerProperties properties,
            ObservableCollection<SpeedometerTickModel> ticksCollection)
        {
            // divisions == ticks for a user
            int allCount = properties.Ticks.AllCount;
            int majorTickStep = properties.Ticks.MajorStep;
            // Resizing precedes the mismatch check, so the collection length tracks AllCount even
            // when every tick is hidden.
            ResizeCollection(ticksCollection, allCount);

            // Additional ticks are drawn half as long as major ones.
            double halfTickLength = properties.Ticks.LengthProportion;
            double litTickLength = halfTickLength / 2;

            if (properties.Component.IsValueRangeMismatch)
            {
                // invalidate list and hide elements manually
                ticksCollection.ForEach(tick => tick.IsVisible = false);
                return;
            }

            (double fromAngle, double toAngle) = NormalizeAngleRangeWithCompensation(properties);

            // Example: 0 to 270 degrees, values 0 to 100 and five ticks give 67.5 degrees and 25
            // per step, so index 2 sits at 135 degrees with value 50.
            double angleDifference = (toAngle - fromAngle) / (allCount - 1);
            double valueDifference = (properties.Component.MaxValue - properties.Component.MinValue) / (allCount - 1);
            double tickOuterBorder = properties.Component.Radius - properties.Component.BorderThickness;

            // Need to draw minor ticks first, because center label(major) uses minor tick(additional) points
            (int index, bool isMajor)[] pairs = Enumerable.Range(0, allCount)
                .Select(index => (index, isMajor: index % majorTickStep == 0))
                .OrderBy(tuple => tuple.isMajor)
                .ThenBy(tuple => tuple.index)
                .ToArray();

            // Slot i receives pairs[i], so slots follow the sorted order while angle and value
            // follow the scale index; three majors with one additional tick between each fill the
            // slots with indices 1, 3, 0, 2, 4.
            for (int i = 0; i < allCount; i++)
            {
                (int currentTickIndex, bool isMajorTick) = pairs[i];

                double angle = fromAngle + currentTickIndex * angleDifference;
                (Point start, Point end) = _mathService.GetLinePointsInCircle(
                    properties.Component.Center,
                    tickOuterBorder,
                    angle,
                    isMajorTick ? halfTickLength : litTickLength);

                SpeedometerTickModel currentTick = ticksCollection[i];

                currentTick.StartPoint = start;
                currentTick.EndPoint = end;
                currentTick.Thickness = properties.Ticks.Thickness;
                currentTick.Value = properties.Component.MinValue + valueDifference * currentTickIndex;
                currentTick.IsMajor = isMajorTick;
                currentTick.Angle = angle;
                currentTick.IsVisible = properties.Ticks.IsVisible;
            }
        }

        /// <summary>
        /// Grows or trims the collection to exactly capacity by appending new T or removing from
        /// the end, keeping surviving items; throws on a null collection or on a capacity above
        /// MaxCollectionsCapacity.
        /// </summary>
        private static void ResizeCollection<T>(ObservableCollection<T> collection, int capacity)
            where T : class, new()
        {
            if (collection == null)
            {
                throw new ArgumentNullException(nameof(collection));
            }

            if (capacity > MaxCollectionsCapacity)
            {
                throw new ArgumentException($"Collection capacity can't be greater than {MaxCollectionsCapacity}", nameof(capacity));
            }

            while (collection.Count != capacity)
            {
                if (collection.Count < capacity)
                {
                    collection.Add(new T());
                }
                else
                {
                    collection.RemoveAt(collection.Count - 1);
                }
            }
        }

        /// <summary>
        /// Recomputes arcs only for segments whose Type is in updatingTypes; all other segments are
        /// left untouched.
        /// </summary>
        public void UpdateSegments(
            SpeedometerProperties properties,
            IList<SpeedometerSegmentModel> segmentModels,
            params SegmentType[] updatingTypes)
        {
            if (updatingTypes.Length == 0)
            {
                // Nothing to do
                return;
            }

            (double fromAngle, double toAngle) = NormalizeAngleRangeWithCompensation(properties);
            double arcPredefinedLength = toAngle - fromAngle;

            // Degrees per value unit, e.g. 270 degrees over values 0 to 100 gives 2.7.
            double valueToAngleCoefficient = arcPredefinedLength / (properties.Component.MaxValue - properties.Component.MinValue);
            // The stroke centreline sits half its thickness inside the border, so the arc's outer
            // edge meets the border.
            double arcRadius = properties.Component.Radius
                               - properties.Component.BorderThickness
                               - properties.Segments.Thickness / 2d;

            // On non-looped dials, segments extend past their border value by this angle, which
            // the math service derives from the arc radius and half a tick's thickness.
            double halfTickLineAngle = _mathService.GetAngleAddition(
                arcRadius,
                properties.Ticks.Thickness / 2d);

            foreach (SpeedometerSegmentModel segment in segmentModels.Where(segment => updatingTypes.Contains(segment.Type)))
            {
                double? segmentBorder = GetSegmentBorder(properties, segment.Type);

                // Default has a null border, which makes both lifted comparisons false, so it is
                // hidden only on a range mismatch; a LoLo or Low limit below MinValue, or a High
                // or HiHi limit above MaxValue, hides its segment.
                if (segmentBorder < properties.Component.MinValue ||
                    segmentBorder > properties.Component.MaxValue ||
                    properties.Component.IsValueRangeMismatch)
                {
                    segment.IsVisible = false;
                    continue;
                }

                segment.IsVisible = properties.Segments.IsVisible;

                // On a non-looped dial with 2.7 degrees per unit over 0 to 270 and half-tick angle
                // h: Low at 30 spans 0 to 81 + h, and High at 80 spans 216 - h to 270.
                double startAngle = GetSegmentStartAngle(
                    properties, segment.Type, segmentBorder, fromAngle, toAngle, valueToAngleCoefficient, halfTickLineAngle);

                double endAngle = GetSegmentEndAngle(
                    properties, segment.Type, segmentBorder, fromAngle, toAngle, valueToAngleCoefficient, halfTickLineAngle);

                // A full 360-degree arc would end on its own start point; this shift keeps the two
                // points apart.
                if (properties.Component.IsLooped && endAngle - startAngle == 360)
                {
                    startAngle += halfTickLineAngle;
                }

                segment.Radius = arcRadius;
                segment.StartPoint = _mathService.GetPointOnCircle(properties.Component.Center, arcRadius, startAngle);
                segment.EndPoint = _mathService.GetPointOnCircle(properties.Component.Center, arcRadius, endAngle);
                segment.StrokeThickness = properties.Segments.Thickness;
                // Spans of 180 degrees or more set the large-arc flag, so the longer way round the
                // circle is drawn.
                segment.IsLargeArc = endAngle - startAngle >= 180;
            }
        }

        /// <summary>
        /// Sizes the needle from Needle.Height and Needle.Width and rotates it to the current value
        /// on the same angle range the ticks use.
        /// </summary>
        public void UpdateNeedle(SpeedometerProperties properties, SpeedometerNeedleModel model)
        {
            // Needle.Height is the radius minus the tick length: radius 100 with 20 percent ticks
            // gives 80, scaled here to 76.
            model.Height = properties.Needle.Height * 0.95d;
            model.Width = properties.Needle.Width * 2;
            // The top sits one height above Center, so the needle's bottom edge is on Center's row
            // and it is centred horizontally; size and position are set even if the needle is then
            // hidden.
            model.VerticalPosition = properties.Component.Center.Y - model.Height;
            model.HorizontalPosition = properties.Component.Center.X - model.Width / 2d;

            if (properties.Component.IsValueRangeMismatch)
            {
                model.IsVisible = false;
                return;
            }

            (double fromAngle, double toAngle) = NormalizeAngleRangeWithCompensation(properties);

            double valueToAngleCoefficient = (toAngle - fromAngle) / (properties.Component.MaxValue - properties.Component.MinValue);

            // With no current value the needle points mid-range, e.g. 50 for a range of 0 to 100;
            // out-of-range values are clamped to the ends.
            double value = properties.Needle.CurrentValue ??
                           properties.Component.MinValue + (properties.Component.MaxValue - properties.Component.MinValue) / 2;

            if (value > properties.Component.MaxValue)
            {
                value = properties.Component.MaxValue;
            }
            else if (value < properties.Component.MinValue)
            {
                value = properties.Component.MinValue;
            }

            // With 0 to 270 degrees and a range of 0 to 100, value 50 gives 2.7 * 50 + 0 + 90 =
            // 225.
            model.Angle = valueToAngleCoefficient * (value - properties.Component.MinValue) + fromAngle + 90;
            model.IsVisible = properties.Needle.IsVisible;
            model.Color = properties.Needle.Foreground;
        }

        /// <summary>
        /// Creates one label per major tick, at that tick's angle and value, so it must run after
        /// UpdateTicksCollection.
        /// </summary>
        public void UpdateLabels(
            SpeedometerProperties properties,
            ObservableCollection<SpeedometerTickModel> ticks,
            ObservableCollection<SpeedometerLabelModel> labels)
        {
            // All also returns true for an empty tick collection; in this case labels are hidden
            // but not resized.
            if (ticks.All(tick => !tick.IsVisible))
            {
                labels.ForEach(label => label.IsVisible = false);
                return;
            }

            // A full 360-degree dial puts the minimum and maximum in one direction, so the first
            // major tick, the minimum, gets no label; majors follow all additional ticks in
            // ascending scale order.
            int additionalTickOffset = properties.Component.IsLooped ? 1 : 0;

            var tickLabelPairs = ticks
                .Where(tick => tick.IsMajor) // major to drop additional
                .Skip(additionalTickOffset)
                .Select(tick => new { tick.Angle, tick.Value })
                .ToArray();

            ResizeCollection(labels, tickLabelPairs.Length);

            for (int i = 0; i < tickLabelPairs.Length; i++)
            {
                var pair = tickLabelPairs[i];

                double angle = pair.Angle;
                // Values are rounded away from zero, then formatted with TextFormat in the
                // invariant culture, so the decimal separator is always a point.
                string text = Math.Round(pair.Value, properties.Labels.Precision, MidpointRounding.AwayFromZero)
                    .ToString(properties.Labels.TextFormat, CultureInfo.InvariantCulture);

                SpeedometerLabelModel label = labels[i];

                UpdateLabel(properties, label, angle, text);
            }
        }

        /// <summary>
        /// Positions one label inside the ticks; an omitted text or angle falls back to the label's
        /// stored value.
        /// </summary>
        public void UpdateLabel(
            SpeedometerProperties properties,
            SpeedometerLabelModel label,
            double? newAngle = default,
            string? newText = default)
        {
            string text = newText ?? label.Text;
            double labelTextAngle = newAngle ?? label.Angle;

            // Anchor distance from Center: radius 100, border 2 and ticks of 20 pixels give 78.
            double labelHypotenuse = properties.Component.Radius
                                     - properties.Component.BorderThickness
                                     - properties.Ticks.LengthInPixel;

            Point? point = _mathService
                .GetTextPositionInCircle(
                    properties.Component.Center,
                    labelTextAngle,
                    labelHypotenuse,
                    text,
                    properties.Labels.FontSize);

            // Without a position the label is hidden and keeps its old text and angle, because
            // these are stored only after a position is found.
            if (point == null)
            {
                label.IsVisible = false;
                return;
            }

            label.Point = point.Value;
            label.FontSize = properties.Labels.FontSize;
            label.Color = properties.Labels.Foreground;
            label.IsVisible = properties.Labels.IsVisible;

            if (newText != null)
            {
                label.Text = newText;
            }

            if (newAngle != null)
            {
                label.Angle = (double)newAngle;
            }
        }

        /// <summary>
        /// Normalises the configured angles through the math service; in sector mode both ends are
        /// then pulled inward by one angle, derived from the inner border radius and from the
        /// border plus half a tick's thickness, which narrows the range by twice that angle.
        /// </summary>
        private (double min, double max) NormalizeAngleRangeWithCompensation(SpeedometerProperties properties)
        {
            // c.ctor input predefined angles
            (double predefinedAngleFrom, double predefinedAngleTo) = _mathService.NormalizeAngleRange(
                properties.Component.StartAngle,
                properties.Component.EndAngle);

            // cut angle by ticks thickness side centripetal side
            double tickThicknessCompensation = properties.Component.IsSector
                ? _mathService.GetAngleAddition(
                    properties.Component.Radius - properties.Component.BorderThickness,
                    properties.Component.BorderThickness + properties.Ticks.Thickness / 2d)
                : 0;

            double currentAngleFrom = predefinedAngleFrom + tickThicknessCompensation;
            double currentAngleTo = predefinedAngleTo - tickThicknessCompensation;

            return (currentAngleFrom, currentAngleTo);
        }

        /// <summary>
        /// Low-side and Default segments start at the scale start; High and HiHi start at the angle
        /// of their border value, which requires a border.
        /// </summary>
        private double GetSegmentStartAngle(
            SpeedometerProperties properties,
            SegmentType type,
            double? segmentBorder,
            double fromAngle,
            double toAngle,
            double valueToAngleCoefficient,
            double halfTickLineAngle)
        {
            if (segmentBorder is null && (type == SegmentType.HiHi || type == SegmentType.High))
            {
                throw new ArgumentNullException(nameof(segmentBorder));
            }

            switch (type)
            {
                case SegmentType.Default:
                case SegmentType.LoLo:
                case SegmentType.Low:
                    return fromAngle;
                case SegmentType.High:
                case SegmentType.HiHi:
                    // Measured back from the scale end: 2.7 degrees per unit, MaxValue 100 and a
                    // border of 80 give 270 - 54 = 216.
                    return toAngle -
                           (valueToAngleCoefficient * (properties.Component.MaxValue - (double)segmentBorder!)) -
                           (properties.Component.IsLooped ? 0 : halfTickLineAngle);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// High-side and Default segments end at the scale end; LoLo and Low end at the angle of
        /// their border value.
        /// </summary>
        private double GetSegmentEndAngle(
            SpeedometerProperties properties,
            SegmentType type,
            double? segmentBorder,
            double fromAngle,
            double toAngle,
            double valueToAngleCoefficient,
            double halfTickLineAngle)
        {
            if (segmentBorder is null && (type == SegmentType.Low || type == SegmentType.LoLo))
            {
                throw new ArgumentNullException(nameof(segmentBorder));
            }

            switch (type)
            {
                case SegmentType.Default:
                case SegmentType.High:
                case SegmentType.HiHi:
                    return toAngle;
                case SegmentType.LoLo:
                case SegmentType.Low:
                    // Measured forward from the scale start: a border of 30, 2.7 degrees per unit
                    // and MinValue 0 give 81.
                    return fromAngle +
                           (valueToAngleCoefficient * ((double)segmentBorder! - properties.Component.MinValue)) +
                           (properties.Component.IsLooped ? 0 : halfTickLineAngle);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// LoLo and Low borders are capped at MaxValue, and High and HiHi borders are raised to
        /// MinValue; Default has no border.
        /// </summary>
        private double? GetSegmentBorder(SpeedometerProperties properties, SegmentType type)
        {
            switch (type)
            {
                case SegmentType.LoLo:
                    // With a range of 0 to 100, a Low limit of 150 becomes 100, so that arc covers
                    // the whole scale.
                    return properties.Segments.AlarmLoLoLimitation <= properties.Component.MaxValue
                        ? properties.Segments.AlarmLoLoLimitation
                        : properties.Component.MaxValue;
                case SegmentType.Low:
                    return properties.Segments.AlarmLowLimitation <= properties.Component.MaxValue
                        ? properties.Segments.AlarmLowLimitation
                        : properties.Component.MaxValue;
                case SegmentType.High:
                    return properties.Segments.AlarmHighLimitation >= properties.Component.MinValue
                        ? properties.Segments.AlarmHighLimitation
                        : properties.Component.MinValue;
                case SegmentType.HiHi:
                    return properties.Segments.AlarmHiHiLimitation >= properties.Component.MinValue
                        ? properties.Segments.AlarmHiHiLimitation
                        : properties.Component.MinValue;
                case SegmentType.Default:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
}
