/*
 * Shows one of several text strings for an element and sizes its width to fit the widest string
 * seen. It also clamps the horizontal position so the element stays on screen. The strings come
 * from properties String1 to StringN, where N is read from StringCount, and the first one is the
 * displayed text. Widths are measured by the base WidthCalculation plus 6 units of padding, and
 * height comes from the font-size lookup table.
 */
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using System;
using System.ComponentModel;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
    public class VarTextViewModel : TextVisualElementViewModel
    {
        private readonly BasePropertyElement _text;
        private readonly BasePropertyElement[] _strings;
        private BasePropertyElement _currentMaxLengthString;

        private uint _width;
        public VarTextViewModel(VisualElementModel model) : base(model)
        {
            // StringCount must be stored as a byte. A count of zero makes the reads of _strings[0]
            // below throw IndexOutOfRangeException.
            var stringCount = (byte)model.GetProperty("StringCount").Value;
            _strings = new BasePropertyElement[stringCount];
            
            for (int i = 0; i < stringCount; i++)
            {
                // Names are 1-based, so index 0 holds String1.
                var name = "String" + (i + 1);
                _strings[i] = model.GetProperty(name);
            }
            _text = _strings[0];
            _currentMaxLengthString = _strings[0];
            double widthCalc = WidthCalculation((string)_text.Value);
            // Example: a measured width of 40.3 gives 46.3, which the cast truncates to 46.
            _width = (uint)(widthCalc +6);

            _widthProp.Value = _width;
            _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
        }

        /// <summary>
        /// The setter ignores changes smaller than 0.001 and treats any value below 0.0001,
        /// negatives included, as 0. It caps the rest so the right edge stays within ScreenWidth;
        /// with ScreenWidth 320 and width 46, a request of 300 becomes 274. Fractions are truncated
        /// by the ushort cast.
        /// </summary>
        public override double CoordinateX
        {
            get { return _model.CoordinateX; }
            set
            {
                if (Math.Abs(CoordinateX - value) < 0.001)
                    return;
                if (value < 0.0001)
                {
                    _model.CoordinateX = 0;
                }
                else
                {
                    var maxWidth = (uint)((ushort)VisualizationAdapter.ScreenWidth - _width);
                    if (value > maxWidth)
                    {
                        _model.CoordinateX = (ushort)maxWidth;
                    }
                    else _model.CoordinateX = (ushort)value;
                }
                RaisePropertyChanged(() => CoordinateX);
            }
        }
        public override uint Width => _width;
        /// <summary>
        /// Always the first string; the other strings only affect width.
        /// </summary>
        public string Text => _text.Value as string;
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The notice is forwarded first, before any width work.
            RaisePropertyChanged(e.PropertyName);

            BasePropertyElement changedString = _strings.FirstOrDefault(s => { return s.Name == e.PropertyName; });

            if (changedString != null)
            {
                string str = (string)changedString.Value;
                double widthCalc = WidthCalculation(str);
               _width = (uint)(widthCalc + 6);

                // The width property only grows, and the string that widened it is remembered for
                // later font-size changes.
                if (_width > (uint)_widthProp.Value)
                {
                    _currentMaxLengthString = changedString;
                    _widthProp.Value = _width;
                }

                RaisePropertyChanged(() => Text);
                RaisePropertyChanged(() => Width);
            }
            // A font size change re-measures the remembered widest string and recomputes height,
            // since both depend on the font.
            if (e.PropertyName == "FontSize")
            {
                _width = (uint)(WidthCalculation((string)_currentMaxLengthString.Value) + 6);
                _widthProp.Value = _width;
                _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
                RaisePropertyChanged(() => Width);
                RaisePropertyChanged(()=>Height);

            }
        }

    }
}
