/*
 * Holds a graphic element's position and size as named entries in the ControlModel property
 * collection and exposes them as numeric properties. Each getter converts the stored value. Each
 * setter stores a ushort and raises a change notification named after the property, which view
 * models subscribe to. The public constructor also records the height-to-width ratio of the
 * initial values.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using ControlsProperties;
    using ControlsProperties.Models;
    using System.ComponentModel;
   
    #endregion

    [Serializable]
    public class VisualElementModel :ControlModel
    {
        #region Properties

        private const string _propertyCoordinateX = "CoordinateX";
        private const string _propertyCoordinateY = "CoordinateY";
        private const string _propertyWidth = "Width";
        private const string _propertyHeight = "Height";

        /// <summary>
        /// Looked up by name on every access instead of being cached, and throws if the collection
        /// has no such entry; the other three work the same way.
        /// </summary>
        private BasePropertyElement _coordinateX
        {
            get
            {
                return GetProperty(_propertyCoordinateX) ??
                       throw new ArgumentNullException(nameof(_propertyCoordinateX));
            }
        }

        private BasePropertyElement _coordinateY
        {
            get
            {
                return GetProperty(_propertyCoordinateY) ??
                       throw new ArgumentNullException(nameof(_propertyCoordinateX));
            }
        }

        private BasePropertyElement _width
        {
            get
            {
                return GetProperty(_propertyWidth) ??
                       throw new ArgumentNullException(nameof(_propertyCoordinateX));
            }
        }

        private BasePropertyElement _height
        {
            get
            {
                return GetProperty(_propertyHeight) ??
                       throw new ArgumentNullException(nameof(_propertyCoordinateX));
            }
        }

        public double CoordinateX
        {
            // Convert.ChangeType accepts whatever numeric type the entry holds, so values stored
            // as ushort read back as double.
            get { return (double) Convert.ChangeType(_coordinateX?.Value ?? 0, typeof(double)); }
            set
            {
                if (Math.Abs(CoordinateX - value) < 0.001) return;
                // Stored as ushort, so fractions are truncated (12.7 becomes 12); changes smaller
                // than 0.001 return early and raise no notification.
                _coordinateX.Value = (ushort) value;
                OnPropertyChanged(_propertyCoordinateX);
            }
        }
        public double CoordinateY
        {
            get { return (double) Convert.ChangeType(_coordinateY?.Value ?? 0, typeof(double)); }
            set
            {
                if (Math.Abs(CoordinateY - value) < 0.001) return;
                _coordinateY.Value = (ushort) value;
                OnPropertyChanged(_propertyCoordinateY);
            }
        }

        public uint Height
        {
            get { return (uint) Convert.ChangeType(_height?.Value ?? 0, typeof(uint)); }
            set
            {
                if (Height == value) return;
                // Narrowed to ushort on store; an unchanged value returns early without notifying.
                _height.Value = (ushort) value;
                OnPropertyChanged(_propertyHeight);
            }
        }
        public uint Width
        {
            get { return (uint) Convert.ChangeType(_width?.Value ?? 0, typeof(uint)); }
            set
            {
                if (Width == value) return;
                _width.Value = (ushort) value;
                OnPropertyChanged(_propertyWidth);
            }
        }

        /// <summary>
        /// Browsable(false) keeps this out of property-grid editors.
        /// </summary>
        [Browsable(false)]
        public double AspectRatio
        {
            get { return _aspectRatio; }
            set {_aspectRatio = value;}
        }

        #endregion

        #region Constructors

        public VisualElementModel(
            string type, 
            string groupName, 
            string libraryElementTitle, 
            string libraryElementDescription,
            IEnumerable<PropertyElementFactory> properties) : 
            base(type, libraryElementTitle, groupName, libraryElementDescription, properties)
        {
            // Height over width of the initial values, e.g. 50 high and 100 wide gives 0.5. A
            // width of 0 gives infinity or NaN from double division, not an exception.
            _aspectRatio = Convert.ToDouble(_height.Value)/Convert.ToDouble(_width.Value);
        }

        /// <summary>
        /// Called only by Clone. It does not compute the aspect ratio, so a clone's AspectRatio
        /// stays 0.
        /// </summary>
        private VisualElementModel(
            string type,
            string title,
            string groupName,
            string libraryElementDescription,
            PropertyCollection propList)
            : base(type, title, groupName, libraryElementDescription, propList)
        {
        }

        #endregion

        public override object Clone()
        {
            // Hands the existing property collection to the new instance.
            return new VisualElementModel(_type, Title, GroupName, LibraryElementDescription, _propList);
        }

        protected double _aspectRatio;
    }
}
