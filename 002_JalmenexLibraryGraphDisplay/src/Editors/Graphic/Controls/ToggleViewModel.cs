/*
 * Sizes and colours a toggle element drawn from a VisualElementModel. Height comes from the base
 * font-size table, and the outer radius comes from _outRadiusFromFontSize for font sizes 13, 24
 * and 32. A minimum width is derived from the TextOff width plus 5 plus three outer radii. It is
 * recomputed when either text or the font size changes, and the stored Width is raised to it
 * whenever it is smaller. Knob radius, diameter and the two centre points all derive from that
 * radius and are re-notified together on a font size change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Brush = System.Windows.Media.Brush;
using Color = System.Drawing.Color;
using Point = System.Windows.Point;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class ToggleViewModel : TextVisualElementViewModel
    {
        private readonly BasePropertyElement _textOn;
        private readonly BasePropertyElement _textOff;
        private readonly BasePropertyElement _backgroundColor;
        private readonly BasePropertyElement _handleColor;
        private readonly BasePropertyElement _width;
        /// <summary>
        /// Only these three font sizes have entries; any other FontSize makes every radius lookup
        /// throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<byte, double> _outRadiusFromFontSize = new Dictionary<byte, double>
        { { 13, 10 }, { 24, 18 }, { 32, 24.5 } };

        public ToggleViewModel(VisualElementModel model)
            : base(model)
        {
            DecoratorTypes = new List<Type>
            {
                typeof(BorderAdorner),
                typeof(WidthResizingOnlyAdorner)
            };

            // Convert.ChangeType to byte throws OverflowException for a font size above 255.
            _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
            _textOn = model.GetProperty("TextOn");
            _textOff = model.GetProperty("TextOff");
            _backgroundColor = model.GetProperty("BackgroundColor");
            _handleColor = model.GetProperty("HandleColor");
            // Both texts raise OnTextChanged here; the floor is always measured from
            // TextOff.
            _textOn.PropertyChanged += OnTextChanged;
            _textOff.PropertyChanged += OnTextChanged;
            _width = model.GetProperty("Width");
            // Worked example: TextOff measuring 40 at font 13 gives 5 + 40 + 30 = 75; at font 32
            // it gives 5 + 40 + 73.5 = 118.5, truncated by the ushort cast to 118. Here only the
            // floor is set; the stored width is not raised until a later change.
            _minWidth = (ushort)(5 + WidthCalculation(TextOff) +
                                 3 * _outRadiusFromFontSize[FontSize]);
        }

        public string TextOn
        {
            get
            {
                return _textOn.Value as string;
            }
        }

        public string TextOff
        {
            get
            {
                return _textOff.Value as string;
            }
        }

        public Brush BackgroundColor
        {
            get
            {
                // Values that are not a System.Drawing.Color fall back to the text colour looked
                // up by name; an unknown name gives black. Alpha is dropped, so the brush is
                // always opaque.
                if (_backgroundColor.Value is Color)
                {
                    var c = (Color)_backgroundColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(c.R, c.G, c.B));
                }

                var c1 = Color.FromName((string)_textColor.Value);
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(c1.R, c1.G, c1.B));
            }
        }

        public Brush HandleColor
        {
            get
            {
                if (_handleColor.Value is Color)
                {
                    var c = (Color)_handleColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(c.R, c.G, c.B));
                }

                // Same fallback to the text colour as BackgroundColor.
                var c1 = Color.FromName((string)_textColor.Value);
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(c1.R, c1.G, c1.B));
            }
        }

        public double KnobRadius
        {
            get
            {
                // The knob is 1.5 smaller than the outer radius, for example 8.5 at font 13.
                return _outRadiusFromFontSize[FontSize] - 1.5;
            }
        }

        public double OutRadius
        {
            get
            {
                return _outRadiusFromFontSize[FontSize];
            }
        }

        public double OutDiameter
        {
            get
            {
                return _outRadiusFromFontSize[FontSize] * 2;
            }
        }

        public Point LeftCenter
        {
            get
            {
                return new Point(
                    _outRadiusFromFontSize[FontSize], _outRadiusFromFontSize[FontSize]);
            }
        }

        public Point RightCenter
        {
            get
            {
                // With Width 75 at font 13 this is (65, 10), mirroring LeftCenter at (10, 10).
                return new Point(Convert.ToInt32(_width.Value) - _outRadiusFromFontSize[FontSize],
                    _outRadiusFromFontSize[FontSize]);
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            // The width only ever grows to the floor here; a wider stored Width is kept.
            if (e.PropertyName == "TextOn")
            {
                _minWidth = (ushort)(5 + WidthCalculation(TextOff) +
                3 * _outRadiusFromFontSize[FontSize]);

                if (Convert.ToUInt16(_width.Value) < _minWidth)
                {
                    _width.Value = _minWidth;
                }

                RaisePropertyChanged(() => Width);
            }

            // A new font size changes the radius, so the floor, height and every radius-derived
            // property are refreshed.
            if (e.PropertyName == "FontSize")
            {
                _minWidth = (ushort)(5 + WidthCalculation(TextOff) +
                          3 * _outRadiusFromFontSize[FontSize]);

                if (Convert.ToUInt16(_width.Value) < _minWidth)
                {
                    _width.Value = _minWidth;
                }

                RaisePropertyChanged(() => Width);
                RaisePropertyChanged(() => Height);
                RaisePropertyChanged(() => KnobRadius);
                RaisePropertyChanged(() => OutRadius);
                RaisePropertyChanged(() => OutDiameter);
                RaisePropertyChanged(() => LeftCenter);
                RaisePropertyChanged(() => RightCenter);
            }
        }

        /// <summary>
        /// Subscribed to both TextOn and TextOff, so editing either text re-checks the width floor.
        /// </summary>
        private void OnTextChanged(object obj, PropertyChangedEventArgs args)
        {
            _minWidth = (ushort)(5 + WidthCalculation(TextOff) +
                          3 * _outRadiusFromFontSize[FontSize]);

            if (Convert.ToUInt16(_width.Value) < _minWidth)
            {
                _width.Value = _minWidth;
            }

            RaisePropertyChanged(() => Width);
        }
    }
}
