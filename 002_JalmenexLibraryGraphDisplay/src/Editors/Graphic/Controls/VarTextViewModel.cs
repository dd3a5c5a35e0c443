/*
 * Lays out a variable-text element that holds StringCount strings, String1 onward, and always
 * displays String1. Width is the measured string width plus 6. It is kept in both _width and the
 * model's width property, and the stored value only grows as strings are edited. CoordinateX is
 * clamped so the element stays within the screen width. A font size change re-measures the widest
 * string recorded so far and sets width and height directly.
 */
using System;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class VarTextViewModel : TextVisualElementViewModel
    {
        private readonly BasePropertyElement _text;
        private readonly BasePropertyElement[] _strings;
        private BasePropertyElement _currentMaxLengthString;
        private uint _width;

        public VarTextViewModel(VisualElementModel model) : base(model)
        {
            // The unboxing cast requires the stored count to be a boxed byte. A count of zero
            // makes the _strings[0] reads below throw IndexOutOfRangeException.
            var stringCount = (byte)model.GetProperty("StringCount").Value;
            _strings = new BasePropertyElement[stringCount];
            for (var i = 0; i < stringCount; i++)
            {
                var normalizedStringNumber = i + 1;
                string propertyName = $"String{normalizedStringNumber}";
                _strings[i] = model.GetProperty(propertyName);
            }
            _currentMaxLengthString = _strings[0];
            // _text is never reassigned, so Text always shows String1.
            _text = _strings[0];
            var widthCalculation = WidthCalculation((string)_text.Value);           
            // Example: a string measuring 50 gives a width of 56.
            _width = (uint)(widthCalculation + 6);
            _widthProp.Value = _width;
            _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
        }

        public override double CoordinateX
        {
            get
            {
                return _model.CoordinateX;
            }

            set
            {
                // Changes under 0.001 are ignored and raise no notification.
                if (Math.Abs(CoordinateX - value) < 0.001)
                {
                    return;
                }

                // Values below 0.0001, negatives included, snap to 0.
                if (value < 0.0001)
                {
                    _model.CoordinateX = 0;
                }
                else
                {
                    // Example: screen width 320 and element width 56 cap X at 264, so 300 becomes
                    // 264; values in range are truncated by the ushort cast, 12.7 becoming 12.
                    var maxScreenWidth = VisualizationAdapter.ScreenWidth - _width;
                    if (value > maxScreenWidth)
                    {
                        _model.CoordinateX = (ushort)maxScreenWidth;
                    }
                    else
                    {
                        _model.CoordinateX = (ushort)value;
                    }
                }

                RaisePropertyChanged(() => CoordinateX);
            }
        }

        public override uint Width
        {
            get
            {
                return _width;
            }
        }

        public string Text
        {
            get
            {
                return _text.Value as string;
            }
        }

        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            // A changed property is matched to one of the strings by its Name.
            var stringProperty = _strings.FirstOrDefault(s => s.Name == e.PropertyName);
            if (stringProperty != null)
            {
                var newString = (string)stringProperty.Value;
                var widthCalculation = WidthCalculation(newString);
                _width = (uint)(widthCalculation + 6);
                // The stored width only grows: a string wider than the current width becomes the
                // new widest, while narrower strings leave the stored width unchanged. _width
                // then follows the stored width.
                if (_width > (uint)_widthProp.Value)
                {
                    _currentMaxLengthString = stringProperty;
                    _widthProp.Value = _width;
                }
                _width = (uint)_widthProp.Value;

                RaisePropertyChanged(() => Text);
                RaisePropertyChanged(() => Width);
            }

            // Unlike string edits, this can shrink the width, since the recorded widest string is
            // re-measured at the new font size.
            if (e.PropertyName == "FontSize")
            {
                _width = (uint)(WidthCalculation((string)_currentMaxLengthString.Value) + 6);
                _widthProp.Value = _width;
                _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
                RaisePropertyChanged(() => Width);
                RaisePropertyChanged(() => Height);
            }
        }
    }
}
