/*
 * Expands a list of points in a property grid into editable X and Y rows, one pair per point.
 * GetProperties builds two PointPropertyDescriptor instances per point, which read and write that
 * point's coordinates. Edits are clamped to the screen size reported by VisualizationAdapter.
 * Unparsable input is reported through the host project taken from the grid's decorated instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters
{
    internal sealed class PointsCoordinatesTypeConverter : TypeConverter
    {
        private const string CoordinateX = "X";
        private const string CoordinateY = "Y";

        #region Wrapper base class overrides

        /// <summary>
        /// Returns empty text for any value and destination type, so the collapsed list row is
        /// blank and the child rows carry the data.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context,
                                         CultureInfo culture,
                                         object value,
                                         Type destinationType)
        {
            return string.Empty;
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
                                                                    object value,
                                                                    Attribute[] attributes)
        {
            // context.Instance must be a PropertyGridViewModelDecorator; the cast throws for any
            // other instance, and a null context throws before any rows are built.
            var host = ((PropertyGridViewModelDecorator)context.Instance).HostProject;
            List<PropertyDescriptor> readOnlyPropertiesList = new();

            // A value other than List<Point> gives an empty collection. Rows are numbered from 1
            // in X-then-Y order, so two points give "X1:", "Y1:", "X2:", "Y2:".
            if (value is List<Point> points)
            {
                for (int i = 0; i < points.Count; i++)
                {
                    readOnlyPropertiesList.Add(new PointPropertyDescriptor(points[i],
                                                                            CoordinateX,
                                                                            i + 1,
                                                                            host));
                    readOnlyPropertiesList.Add(new PointPropertyDescriptor(points[i],
                                                                            CoordinateY,
                                                                            i + 1,
                                                                            host));
                }
            }
            return new PropertyDescriptorCollection(readOnlyPropertiesList.ToArray());
        }

        #endregion

        /// <summary>
        /// The coordinate name decides which of the point's coordinates GetValue and SetValue use.
        /// </summary>
        internal class PointPropertyDescriptor : PropertyDescriptor
        {
            private readonly Point _point;
            private readonly string _coordinateName;
            private readonly IHostProject _host;

            public PointPropertyDescriptor(Point value,
                                           string coordinateName,
                                           int index,
                                           IHostProject host)
                : base($"{coordinateName}{index}:", null)
            {
                _point = value;
                _coordinateName = coordinateName;
                _host = host;
            }

            public override Type ComponentType => typeof(double);

            public override Type PropertyType => typeof(string);

            public override bool IsReadOnly => false;

            /// <summary>
            /// Both ShouldSerializeValue and CanResetValue return false, so the grid offers no
            /// reset for these rows.
            /// </summary>
            public override bool ShouldSerializeValue(object component) => false;

            public override bool CanResetValue(object component) => false;

            public override void ResetValue(object component)
            {
                throw new NotImplementedException();
            }

            /// <summary>
            /// Any name other than the two constants throws, even though the constructor accepts
            /// any string.
            /// </summary>
            public override object GetValue(object component) =>
                _coordinateName switch
                {
                    CoordinateX => _point.X,
                    CoordinateY => _point.Y,
                    _ => throw new InvalidOperationException(),
                };

            public override void SetValue(object component, object value)
            {
                // int.TryParse uses the current culture and integer style, so text such as "12.5"
                // does not parse and takes the error path below.
                var isParsed = int.TryParse(value.ToString(), out var result);
                // The upper limit is the screen width for X and the screen height for Y, truncated
                // to int. The lower limit is 0.
                var maxValue = (int)(_coordinateName.Equals(CoordinateX)
                                         ? VisualizationAdapter.ScreenWidth
                                         : VisualizationAdapter.ScreenHeight);

                if (isParsed)
                {
                    // Numbers outside the limits are clamped, not rejected. With a width of 800,
                    // "900" stores 800 for X and "-5" stores 0, and neither raises an error
                    // notice.
                    if (result < 0)
                        result = 0;
                    if (result > maxValue)
                        result = maxValue;

                    switch (_coordinateName)
                    {
                        case CoordinateX:
                            _point.X = result;
                            break;
                        case CoordinateY:
                            _point.Y = result;
                            break;
                    }

                    return;
                }

                // Unparsable text sends the point's current coordinate back through SetValue as
                // invariant-culture text. The host is then told the accepted range, from 0 to
                // maxValue.
                switch (_coordinateName)
                {
                    case CoordinateX:
                        SetValue(component: component,
                                 value: _point.X.ToString(CultureInfo.InvariantCulture));
                        break;
                    case CoordinateY:
                        SetValue(component: component,
                                 value: _point.Y.ToString(CultureInfo.InvariantCulture));
                        break;
                }
                _host.NotifyOnVisualizationError(string.Format(Properties.Resources
                                                                         .ErrorValueRange,
                                                               0,
                                                               maxValue));
            }
        }
    }
}
