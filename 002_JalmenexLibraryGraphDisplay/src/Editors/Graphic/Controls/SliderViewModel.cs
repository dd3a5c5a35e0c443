/*
 * Presents a slider element whose height must stay at most half its width; both size setters and
 * Resize keep this rule. The Height and Width setters first clamp against the screen edge, using
 * VisualizationAdapter sizes and the current position. They then apply the ratio using the other
 * dimension. Height changes also notify the derived RadiusSmall and TrackHeight. The three color
 * properties convert stored values into opaque brushes on each read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Controls.Views;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    using ControlsProperties;
    using System.Drawing;
    using System.Reflection;
    using Size = System.Windows.Size;
    using Point = System.Windows.Point;
    using Brush = System.Windows.Media.Brush;

    public class SliderViewModel : VisualElementViewModel
    {
        /// <summary>
        /// для Primitive.Slider
        /// </summary>
        private readonly VisualElementModel _sliderModel;

        private readonly BasePropertyElement _backgroundFullColor;
        private readonly BasePropertyElement _backgroundFreeColor;
        private readonly BasePropertyElement _handleColor;

        /// <summary>
        /// A scratch value shared by the Height and Width setters; it only holds a result between
        /// clamping and storing.
        /// </summary>
        private double tempValue;

        public SliderViewModel(VisualElementModel model) : base(model)
        {
            _sliderModel = model;
            DecoratorTypes = new List<Type>
            {
                typeof(BorderAdorner),
                typeof(ResizingAdorner)
            };
            _backgroundFullColor = model.GetProperty("BackgroundFullColor");
            _backgroundFreeColor = model.GetProperty("BackgroundFreeColor");
            _handleColor = model.GetProperty("HandleColor");

            // Minimum width is 3.5 times the starting height, so a height of 20 gives 70,
            // truncated to ushort.
            _minWidth = (ushort)(_sliderModel.Height*3.5);
        }

        public override uint Height
        {
            get
            {
                return _sliderModel.Height;
            }

            set
            {
                if (Height == value)
                {
                    return;
                }
                // This is the room left below the top edge, and the request is first capped to it.
                uint tempValueHeight = VisualizationAdapter.ScreenHeight - (uint) CoordinateY;
                tempValue = ((value > tempValueHeight) ? tempValueHeight : value);
                // The height is then capped at half the width: ScreenHeight 240, CoordinateY 200,
                // Width 60 and a request of 50 give 40, then 30.
                if (tempValue - 0.5 * Width > 0.001)
                {
                    tempValue = (0.5 * Width);
                }
                _sliderModel.Height = (ushort)tempValue;
                RaisePropertyChanged(() => Height);
                // RadiusSmall and TrackHeight derive from Height, so they are refreshed with it.
                RaisePropertyChanged(() => RadiusSmall);
                RaisePropertyChanged(() => TrackHeight);
            }
        }

        public override uint Width
        {
            get
            {
                return _sliderModel.Width;
            }
            set
            {
                if (Width == value)
                {
                    return;
                }
                // This is the room left to the right of the left edge, and the request is first
                // capped to it.
                uint tempValueWidth = VisualizationAdapter.ScreenWidth - (uint) CoordinateX;
                tempValue = ((value > tempValueWidth) ? (ushort)tempValueWidth : (ushort)value);
                // The width is then raised to at least twice the height: with Height 30, a request
                // of 50 stores 60. This keeps the same rule as the Height setter, from the other
                // side.
                if (tempValue - 2 * Height < 0.001)
                {
                    tempValue = (2 * Height);
                }
                _sliderModel.Width = (ushort)tempValue;
                RaisePropertyChanged(() => Width);
            }
        }

        public double RadiusSmall
        {
            get
            {
                // A quarter of the height, for example 7.5 at height 30.
                return Height/4.0;
            }
        }

        public double TrackHeight
        {
            get
            {
                // Half of the height, for example 15 at height 30.
                return Height/2.0;
            }
        }

        public Brush BackgroundFullColor
        {
            get
            {

                // Stored as a System.Drawing.Color or a color name string; alpha is dropped.
                if (_backgroundFullColor.Value is System.Drawing.Color)
                {
                    System.Drawing.Color value = (System.Drawing.Color)_backgroundFullColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    System.Drawing.Color backgroundColor = System.Drawing.Color.FromName((string)_backgroundFullColor.Value);
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
                
            }
        }

        public Brush BackgroundFreeColor
        {
            get
            {

                // Same conversion as BackgroundFullColor.
                if (_backgroundFreeColor.Value is System.Drawing.Color)
                {
                    System.Drawing.Color value = (System.Drawing.Color)_backgroundFreeColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    System.Drawing.Color backgroundColor = System.Drawing.Color.FromName((string)_backgroundFreeColor.Value);
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
                
            }
        }

        public Brush HandleColor
        {
            get
            {

                // Same conversion as BackgroundFullColor.
                if (_handleColor.Value is System.Drawing.Color)
                {
                    System.Drawing.Color value = (System.Drawing.Color)_handleColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    System.Drawing.Color backgroundColor = System.Drawing.Color.FromName((string)_handleColor.Value);
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
                
            }
        }

        public override System.Windows.Controls.UserControl View
        {
            get
            {
                return (UserControl)_view;
            }
        }
        

        public override void Resize(double coordinateX, double coordinateY, uint height, uint width)
        {
            // A resize whose width is not more than twice the height is ignored whole, position
            // included: width 60 with height 30 is dropped, while width 61 is applied.
            if (width - 2.0 * height > 0.001)
            {
                base.Resize(coordinateX, coordinateY, height, width);
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            // A model Height change also refreshes the derived RadiusSmall and TrackHeight.
            if (e.PropertyName == "Height")
            {
                RaisePropertyChanged(() => Height);
                RaisePropertyChanged(() => RadiusSmall);
                RaisePropertyChanged(() => TrackHeight);
                return;
            }
            if (e.PropertyName == "Width")
            {
                RaisePropertyChanged(() => Width);
            }
        }
    }
}
