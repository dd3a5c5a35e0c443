using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
    /// <summary>
    /// Точки линии, многоугольника или центра изображения (DomainLayer.Point).
    /// </summary>
    [Serializable]
    internal sealed class PropertyPointsCoordinates : BasePropertyElement
    {
        private List<Point> _storedPoints;

        public PropertyPointsCoordinates(string name, VariableType typeProperty)
            : base(name, typeProperty)
        {
            _value = new List<Point>();
        }

        public PropertyPointsCoordinates(BasePropertyElement other)
            : base(other)
        {
            // A copy, so the two properties share neither the list nor its points; a source of
            // another type starts empty.
            _value = Copy((other as PropertyPointsCoordinates)?.Points ?? new List<Point>());
        }

        /// <summary>
        /// Handlers are not serialized with the property.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler PointCollectionRestored;

        [Browsable(false)]
        public List<Point> Points => (List<Point>)_value;

        [Browsable(false)]
        public int StorredPointIndex { get; private set; }

        [Browsable(false)]
        public override object Value
        {
            get => _value;
            set
            {
                // The list stays the same object: presenters hold it.
                if (value is List<Point> points && !ReferenceEquals(points, _value))
                {
                    // Copy first, then refill in place; the new Point instances keep the list from
                    // sharing points with the incoming one, such as a stored snapshot. Values that
                    // are not a List<Point>, or are this same list, are ignored.
                    List<Point> restored = Copy(points);
                    Points.Clear();
                    Points.AddRange(restored);
                    // Raised only after the contents are replaced.
                    PointCollectionRestored?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public void StorePointState(int pointIndex)
        {
            // The index is kept alongside the snapshot of every point; both stay until the next
            // call.
            StorredPointIndex = pointIndex;
            _storedPoints = Copy(Points);
        }

        public void NotifyNestedPropertyChanged()
        {
            // Passes the snapshot, or a copy of the current points if none was stored.
            RaiseValueChanged(_storedPoints ?? Copy(Points), true);
        }

        /// <summary>
        /// A fresh copy each time, so the receiver cannot alter Points through it.
        /// </summary>
        public void NotifyCoordinatesChanged() => RaiseValueChanged(Copy(Points), false);

        private static List<Point> Copy(IEnumerable<Point> points) => points.Select(point => new Point(point.X, point.Y)).ToList();
    }
}
