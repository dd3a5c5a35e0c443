/*
 * Exposes an element's background and net colors as WPF brushes, its net thickness as a byte, and
 * its model itself. Colors are converted on every read, so each read returns a new brush.
 */
using System.Windows.Controls;
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Controls.Views;


namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    using ControlsProperties;
    using System.Drawing;
    using System;
    using Point = System.Windows.Point;
    using Color = System.Windows.Media.Color;
    using Brush = System.Windows.Media.Brush;
    using SolidColorBrush = System.Windows.Media.SolidColorBrush;

    public class IntGraphViewModel : VisualElementViewModel
    {

        private readonly VisualElementModel _intGraphModel;
        private readonly BasePropertyElement _netColor;
        private readonly BasePropertyElement _backgroundColor;
        private readonly BasePropertyElement _netThickness;

        public IntGraphViewModel(VisualElementModel model) : base(model)
        {
            _intGraphModel = model;
            DecoratorTypes = new List<Type>()
            {
                typeof(BorderAdorner),
                typeof(ResizingAdorner)
            };

            // The property elements are looked up once by name and kept for the getters.
            _backgroundColor = model.GetProperty("BackgroundColor");
            _netColor = model.GetProperty("NetColor");
            _netThickness = model.GetProperty("NetThickness");
        }

      

        public Brush BackgroundColor
        {
            get
            {
                // A System.Drawing.Color is copied by R, G and B; otherwise the value must be a
                // color name string, and alpha is dropped in both cases.
                if (_backgroundColor.Value is System.Drawing.Color)
                {
                    System.Drawing.Color value = (System.Drawing.Color)_backgroundColor.Value;
                    return new SolidColorBrush(Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    System.Drawing.Color backgroundColor = System.Drawing.Color.FromName((string)_backgroundColor.Value);
                    return new SolidColorBrush(Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
            }
        }

        public Brush NetColor
        {
            get
            {
                // Same conversion as BackgroundColor, applied to the net color.
                if (_netColor.Value is System.Drawing.Color)
                {
                    System.Drawing.Color value = (System.Drawing.Color)_netColor.Value;
                    return new SolidColorBrush(Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    System.Drawing.Color backgroundColor = System.Drawing.Color.FromName((string)_netColor.Value);
                    return new SolidColorBrush(Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
            }
        }

        public byte NetThickness
        {
            get
            {
                // Convert.ToByte throws OverflowException for values above 255 or below zero.
                return Convert.ToByte(_netThickness.Value);
            }
        }

        /// <summary>
        /// Gives bindings the same model instance that was passed to the constructor.
        /// </summary>
        public VisualElementModel IntGraphModel
        {
            get
            {
                return _intGraphModel;
            }
        }
    }
}
