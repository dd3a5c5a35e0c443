/*
 * Presents a rectangle element with a resizing adorner. It turns the stored colours into WPF
 * brushes and the line thickness into a Thickness that is equal on all four sides. Every change
 * notice from the base is re-raised under the same name. A separate subscription to the thickness
 * property raises LineThikness, so bindings on the derived Thickness refresh when that value
 * changes.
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
    public class RectangleViewModel : VisualElementViewModel
    {
        private readonly VisualElementModel _rectangleModel;
        private readonly BasePropertyElement _height;
        private readonly BasePropertyElement _width;
        private readonly BasePropertyElement _background;
        private readonly BasePropertyElement _lineThikness;
        private readonly BasePropertyElement _lineColor;

        public RectangleViewModel(VisualElementModel model) : base(model)
        {
            DecoratorTypes = new List<Type>
            {
                typeof(BorderAdorner),
                typeof(ResizingAdorner),
            };

            _rectangleModel = model;

            _height = model.GetProperty("Height");
            _width = model.GetProperty("Width");
            _background = model.GetProperty("BackgroundColor");
            _lineThikness = model.GetProperty("LineThikness");
            _lineColor = model.GetProperty("LineColor");

            // Only the thickness property is subscribed to directly in this class.
            _lineThikness.ValueChanged += OnThiknessChanged;
        }

        public override UserControl View { get {return _view;}  }

        /// <summary>
        /// Color values are used as they are, and other values are treated as colour names, for
        /// example "Blue". Alpha is discarded, so the brush is opaque.
        /// </summary>
        public Brush LineColor
        {
            get
            {
                if (_lineColor.Value is System.Drawing.Color)
                {
                    var lineColor = (System.Drawing.Color)_lineColor.Value;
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
                    var backgroundColor = (System.Drawing.Color) _background.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G,
                        backgroundColor.B));
                }

                var color = System.Drawing.Color.FromName((string) _background.Value);
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));

            }
        }
        public Thickness LineThikness => new Thickness(Convert.ToDouble(_lineThikness.Value));
        /// <summary>
        /// Passes every notice through unchanged, without the size coupling the circle applies.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }
        /// <summary>
        /// Announces LineThikness so the Thickness built by the getter is rebuilt by bindings.
        /// </summary>
        private void OnThiknessChanged(object sender, PropertyValueEventArgs e)
        {
            RaisePropertyChanged("LineThikness");
        }

    }
}
