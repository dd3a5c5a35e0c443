/*
 * Presents a button element to bindings. It reads and writes the button's Text and BackgroundColor
 * property elements, and the model's vertical position and height. The CoordinateY and Height
 * setters each clamp against the screen height from VisualizationAdapter, reading the other value
 * from the model, so the button stays on screen vertically. Any change reported through
 * OnPropertyChanged refreshes every binding at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using GalaSoft.MvvmLight.Messaging;
using Jalmenex.LibraryGraphDisplay.Controls.Views;
using Color = System.Drawing.Color;
using Size = System.Windows.Size;
using Point = System.Windows.Point;
using Brush = System.Windows.Media.Brush;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class ButtonViewModel : TextVisualElementViewModel
    {
        private readonly BasePropertyElement _text;
        private readonly BasePropertyElement _background;

        public ButtonViewModel(VisualElementModel model) : base(model)
        {
            DecoratorTypes = new List<Type>
            {
                typeof(BorderAdorner),
                typeof(ResizingAdorner)
            };
            // Both lookups happen once, and the getters and setters below use these cached
            // property elements.
            _text = model.GetProperty("Text");
            _background = model.GetProperty("BackgroundColor");
        }


        public override double CoordinateY
        {
            get
            {
                return _model.CoordinateY;
            }

            set
            {
                // Differences under 0.001 count as no change, so near-equal values raise no
                // notification.
                if (Math.Abs(CoordinateY - value) < 0.001)
                {
                    return;
                }

                // Anything below 0.0001, negatives included, snaps to the top edge.
                if (value < 0.0001)
                {
                    _model.CoordinateY = 0;
                }
                else
                {
                    // This is the lowest allowed top edge: with ScreenHeight 240 and Height 40 it
                    // is 200, so a request of 230.7 stores 200, while 150.9 stores 150 after the
                    // ushort cast truncates.
                    double tempValue = VisualizationAdapter.ScreenHeight - _model.Height;
                    if(value>tempValue)
                    { 
                        _model.CoordinateY = (ushort) tempValue;
                    }
                    else
                    {
                        _model.CoordinateY = (ushort)value;
                    }
                }

                RaisePropertyChanged(()=>CoordinateY);
            }
        }

        public override uint Height
        {
            get
            {
                return _model.Height;
            }

            set
            {
                if (Height == value)
                {
                    return;
                }
                // This is the room left below the current top: ScreenHeight 240 and CoordinateY
                // 200 leave 40, so asking for 100 stores 40.
                uint tempValue = VisualizationAdapter.ScreenHeight - (uint) _model.CoordinateY;
                if (value > tempValue)
                {
                    _model.Height = (ushort)tempValue;
                }
                else
                {
                    _model.Height = (ushort)value;
                }
                RaisePropertyChanged(() => Height);
            }
        }

        public string Text
        {
            get
            {
                // Returns null when the stored value is not a string.
                return _text.Value as string;
            }

            set
            {
                if (Text == value)
                {
                    return;
                }
                _text.Value = value;
                RaisePropertyChanged(() => Text);
            }
        }

        public Brush BackgroundColor
        {
            get
            {
                // The stored color may be a System.Drawing.Color or a color name string; either
                // way only R, G and B are used, so alpha is dropped and the brush is opaque.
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

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // An empty property name tells bindings that every property may have changed, so text,
            // color, position and size are all read again.
            RaisePropertyChanged(string.Empty);
        }
    }


   
}
