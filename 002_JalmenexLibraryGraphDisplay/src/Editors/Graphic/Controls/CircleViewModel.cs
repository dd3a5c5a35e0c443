/*
 * Presents a circle element to bindings and keeps its Diameter, Height and Width property elements
 * equal so the shape stays round. Setting Diameter writes all three, and handlers on the Height
 * and Width elements copy any new value back into the diameter. OnPropertyChanged treats the three
 * dimension names as one group and refreshes them together. Line color, background color and line
 * thickness are converted from the stored values on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Controls.Views;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    using ControlsProperties;
    using System.Drawing;
    using Size = System.Windows.Size;
    using Point = System.Windows.Point;
    using Brush = System.Windows.Media.Brush;

    public class CircleViewModel : VisualElementViewModel
    {
        /// <summary>
        /// для Primitive.Circle
        /// </summary>
        private readonly VisualElementModel _circleModel;

        private readonly BasePropertyElement _height;
        private readonly BasePropertyElement _width;

        private readonly BasePropertyElement _background;
        private readonly BasePropertyElement _lineThikness;
        private readonly BasePropertyElement _lineColor;
        private readonly BasePropertyElement _lineDiameter;

        public CircleViewModel(VisualElementModel model) : base(model)
        {
            DecoratorTypes = new List<Type>
            {
                typeof(BorderAdorner),
                typeof(UniformResizingAdorner)
            };
            _circleModel = model;
            _height = model.GetProperty("Height");
            _width = model.GetProperty("Width");
            _background = model.GetProperty("BackgroundColor");
            _lineThikness = model.GetProperty("LineThikness");
            _lineColor = model.GetProperty("LineColor");
            _lineDiameter = model.GetProperty("Diameter");
            // These subscriptions carry a Height or Width edit made on the elements themselves
            // over to the diameter.
            _height.ValueChanged += OnHeightChanged;
            _width.ValueChanged += OnWidthChanged;
        }

        public override System.Windows.Controls.UserControl View
        {
            get
            {
                return (UserControl)_view;
            }
        }

        public uint Diameter
        {
            get
            {
                // This is an unboxing cast: the stored value must be a boxed uint, or the cast
                // throws InvalidCastException.
                return (uint)_lineDiameter.Value;
            }

            set
            {
                // Diameter, Height and Width receive the same value so the circle stays round;
                // this setter itself raises no notification.
                _lineDiameter.Value = value;
                _height.Value = value;
                _width.Value = value;
            }
        }

        public Brush LineColor
        {
            get
            {
                // A System.Drawing.Color is used directly and anything else is read as a color
                // name; alpha is dropped either way.
                if (_lineColor.Value is System.Drawing.Color)
                {
                    Color value = (Color)_lineColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    Color backgroundColor = Color.FromName((string) _lineColor.Value);
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
               
            }
        }

        public Brush BackgroundColor
        {
            get
            {

                if (_background.Value is System.Drawing.Color)
                {
                    Color value = (Color)_background.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    Color backgroundColor = Color.FromName((string)_background.Value);
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
            }
        }

        public uint LineThikness
        {
            get
            {
                // Convert.ToUInt16 accepts numbers or numeric strings and throws OverflowException
                // above 65535, so the thickness is limited to the ushort range even though uint is
                // returned.
                return Convert.ToUInt16(_lineThikness.Value);
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change to any one dimension refreshes all three, so a binding to Diameter updates
            // when Width changes, and the other way round.
            if (e.PropertyName == "Diameter" || e.PropertyName =="Width" || e.PropertyName=="Height")
            {
                RaisePropertyChanged("Width");
                RaisePropertyChanged("Height");
                RaisePropertyChanged("Diameter");
                return;
            }
            RaisePropertyChanged(e.PropertyName);
        }

        private void OnHeightChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            // Copies the new height into the diameter, so setting Height to 50 makes Diameter read
            // 50.
            _lineDiameter.Value = _height.Value;
            RaisePropertyChanged("Diameter");
        }

        private void OnWidthChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            _lineDiameter.Value = _width.Value;
            RaisePropertyChanged("Diameter");
        }

    }
}
