/*
 * Presents a circle element to the view and keeps its Height, Width and Diameter properties tied
 * together so the shape stays round. Colour properties may hold either a System.Drawing.Color or a
 * colour name string, and each read turns them into a new WPF brush. A change to Height or Width
 * copies the new value into Diameter. A change notice for any one of the three size names is
 * re-raised for all three, so bindings on any of them refresh together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Managers;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
    public class CircleViewModel:VisualElementViewModel
    {
        private readonly VisualElementModel _circleModel;
        private readonly BasePropertyElement _height;
        private readonly BasePropertyElement _width;
        private readonly BasePropertyElement _background;
        private readonly BasePropertyElement _lineThikness;
        private readonly BasePropertyElement _lineColor;
        private readonly BasePropertyElement _lineDiameter;

        public CircleViewModel(VisualElementModel model) : base(model)
        {
            // UniformResizingAdorner is used here where the bar and rectangle view models use
            // ResizingAdorner.
            DecoratorTypes = new List<Type>
            {
                typeof(BorderAdorner),
                typeof(UniformResizingAdorner),

            };

            _circleModel = model;

            // The property objects are fetched by name once and reused by every getter and setter
            // below.
            _height = model.GetProperty("Height");
            _width = model.GetProperty("Width");
            _background = model.GetProperty("BackgroundColor");
            _lineThikness = model.GetProperty("LineThikness");
            _lineColor = model.GetProperty("LineColor");
            _lineDiameter = model.GetProperty("Diameter");

            // Subscribing to Height and Width makes a change to either one overwrite Diameter with
            // the new value.
            _height.ValueChanged += OnHeightChanged;
            _width.ValueChanged += OnWidthChanged;
        }

        public override UserControl View { get {return _view;}  }

        /// <summary>
        /// Reading unboxes the stored value as uint, so Diameter must be held as a boxed uint.
        /// Setting writes the same value to Diameter, Height and Width, in that order.
        /// </summary>
        public uint Diameter
        {
            get
            {
               return (uint)_lineDiameter.Value;
            }

            set
            {
                _lineDiameter.Value = value;
                _height.Value = value;
                _width.Value = value;


            }
        }
        /// <summary>
        /// A System.Drawing.Color value is used directly, and any other value is cast to string and
        /// resolved with Color.FromName, for example "Red". Only R, G and B are copied, so alpha is
        /// dropped and the brush is opaque.
        /// </summary>
        public Brush LineColor
        {
            get
            {
                if (_lineColor.Value is System.Drawing.Color)
                {
                    var lineColor = (System.Drawing.Color) _lineColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(lineColor.R, lineColor.G, lineColor.B));
                }
                var color = System.Drawing.Color.FromName((string) _lineColor.Value);
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));     
            }
        }
        /// <summary>
        /// Same conversion as LineColor, applied to the background property.
        /// </summary>
        public Brush BackgroundColor
        {
            get
            {
                if (_background.Value is System.Drawing.Color)
                {
                    var backgroundColor = (System.Drawing.Color)_background.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
                var color = System.Drawing.Color.FromName((string)_background.Value);
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
            }
        }
        /// <summary>
        /// The stored value is unboxed as ushort, so it must be held as a ushort, and is then
        /// widened to uint.
        /// </summary>
        public uint LineThikness => (ushort)_lineThikness.Value;
        /// <summary>
        /// The three size names are treated as one, so a Width notice also refreshes bindings to
        /// Height and Diameter. Every other name is passed through unchanged.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Diameter" || e.PropertyName == "Width" || e.PropertyName == "Height")
            {
                RaisePropertyChanged("Width");
                RaisePropertyChanged("Height");
                RaisePropertyChanged("Diameter");

            }
            else RaisePropertyChanged(e.PropertyName);
          
        }
        /// <summary>
        /// Copies the new Height into Diameter and announces Diameter. Width is left as it is.
        /// </summary>
        private void OnHeightChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            _lineDiameter.Value = _height.Value;
            RaisePropertyChanged("Diameter");

        }
        /// <summary>
        /// Mirror of OnHeightChanged for Width, so whichever of the two changed last decides
        /// Diameter.
        /// </summary>
        private void OnWidthChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            _lineDiameter.Value = _width.Value;
            RaisePropertyChanged("Diameter");
        }
    }
}
