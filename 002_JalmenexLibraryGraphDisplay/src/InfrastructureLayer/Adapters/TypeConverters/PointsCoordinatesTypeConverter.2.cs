/*
 * Lets a property grid expand a list of points into separate X and Y entries. GetProperties builds
 * two descriptors per point, and each one holds the point and the host project taken from the
 * grid's decorator. SetValue parses an integer, clamps it to the screen size and writes it into
 * the point. Unparsable input re-applies the current coordinate and reports a range error to the
 * host.
 */
using System.ComponentModel;
using System.Globalization;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TypeConverters;

internal sealed class PointsCoordinatesTypeConverter : TypeConverter
{
    private const string CoordinateX = "X";
    private const string CoordinateY = "Y";

    /// <summary>
    /// The collapsed list shows no summary text; its entries come from GetProperties.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext? context, CultureInfo? culture, object? value, Type? destinationType)
    {
        return string.Empty;
    }

    public override bool GetPropertiesSupported(ITypeDescriptorContext? context)
    {
        return true;
    }

#pragma warning disable CS8769
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext? context, object value, Attribute[]? attributes)
#pragma warning restore CS8769
    {
        // The context instance must be a PropertyGridViewModelDecorator; a null context or another
        // instance type throws here.
        var host = ((PropertyGridViewModelDecorator)context!.Instance).HostProject;
        var descriptors = new List<PropertyDescriptor>();
        // Only a List<Point> yields entries; any other value gives an empty collection.
        if (value is List<Point> points)
        {
            for (var i = 0; i < points.Count; i++)
            {
                var item = points[i];
                // The entries are named "X1:", "Y1:", "X2:" and so on, because the index is i + 1.
                descriptors.Add(new PointPropertyDescriptor(item, CoordinateX, i + 1, host));
                descriptors.Add(new PointPropertyDescriptor(item, CoordinateY, i + 1, host));
            }
        }

        return new PropertyDescriptorCollection(descriptors.ToArray());
    }

    /// <summary>
    /// Descriptor for one coordinate of one point. The point lives in a readonly field that is
    /// still assigned through, so it is a reference type, and edits change the object held in the
    /// original list.
    /// </summary>
    internal class PointPropertyDescriptor : PropertyDescriptor
    {
        private readonly string _coordinateName;
        private readonly IHostProject _host;
        private readonly Point _point;

        public PointPropertyDescriptor(Point value, string coordinateName, int index, IHostProject host)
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
        /// This descriptor is never marked for serialization or reset, and ResetValue throws if it
        /// is called.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override void ResetValue(object component)
        {
            throw new NotSupportedException();
        }

        public override object? GetValue(object? component)
        {
            return _coordinateName switch
            {
                CoordinateX => _point.X,
                CoordinateY => _point.Y,
                _ => throw new InvalidOperationException()
            };
        }

        public override void SetValue(object? component, object? value)
        {
            var isConverted = int.TryParse(value.ToString(), out var result);
            // The bound depends on the coordinate: X is capped at the screen width and Y at the
            // screen height, both cast to int.
            var boardSize = (int)(_coordinateName.Equals(CoordinateX) ? VisualizationAdapter.ScreenWidth : VisualizationAdapter.ScreenHeight);
            switch (isConverted)
            {
                case true:
                    // Out-of-range numbers are clamped, not rejected. With a width of 800, -5
                    // becomes 0 and 900 becomes 800.
                    if (result < 0)
                    {
                        result = 0;
                    }

                    if (result > boardSize)
                    {
                        result = boardSize;
                    }

                    switch (_coordinateName)
                    {
                        case CoordinateX:
                            _point.X = result;
                            break;
                        case CoordinateY:
                            _point.Y = result;
                            break;
                    }

                    break;
                case false:
                    switch (_coordinateName)
                    {
                        case CoordinateX:
                            // For unparsable text, the current coordinate is passed back through
                            // SetValue as invariant text, and the host then gets an error naming
                            // the range 0 to the board size.
                            SetValue(component, _point.X.ToString(CultureInfo.InvariantCulture));
                            break;
                        case CoordinateY:
                            SetValue(component, _point.Y.ToString(CultureInfo.InvariantCulture));
                            break;
                    }

                    _host.NotifyOnVisualizationError(string.Format(Properties.Resources.ErrorValueRange, 0, boardSize));
                    break;
            }
        }
    }
}
