/*
 * Presents a text element on the editor canvas, taking its text, font size and colour from named
 * model properties fetched once in the constructor. The font size picks the element height from a
 * fixed table. That height limits the vertical position, and it is written back to the model's
 * Height property whenever FontSize changes. WidthCalculation estimates text width from measured
 * words plus a per-size space width. The base constructor creates the view and subscribes to model
 * changes before this constructor's body runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ViewModels
{
    public class TextVisualElementViewModel : VisualElementViewModel
    {
        #region Поля

        protected readonly VisualElementModel _model;
        protected readonly BasePropertyElement _value;
        protected readonly BasePropertyElement _fontSize;
        protected readonly BasePropertyElement _textColor;
        protected readonly BasePropertyElement _heightProp;
        protected readonly BasePropertyElement _widthProp;
        protected readonly FontFamily _fontFamily;

        /// <summary>
        /// Element height in pixels for each supported font size; Height, the CoordinateY limit and
        /// the model's Height all come from here. Only these nine sizes have entries, and any other
        /// font size makes each of those lookups throw KeyNotFoundException.
        /// </summary>
        protected readonly Dictionary<byte, uint> _heightFromFontSize = new Dictionary<byte, uint>
        {
            {11 , 16},
            {13 , 20},
            {14 , 20},
            {16 , 25},
            {17 , 25},
            {19 , 28},
            {24 , 36},
            {32 , 49},
            {41 , 63},
        };

        /// <summary>
        /// Extra width added per space for each font size, used by WidthCalculation. Size 41 has no
        /// entry, so at that size the space width is measured from the current font.
        /// </summary>
        protected readonly Dictionary<byte, double> _widthFromFontSize = new Dictionary<byte, double>
        {
            {11 , 8},
            {13 , 3},
            {14 , 3},
            {16 , 4},
            {17 , 4},
            {19 , 5},
            {24 , 7},
            {32 , 12},
        };

        #endregion

        #region Конструкторы

        /// <summary>
        /// The fields keep the property objects found here by name, and each use reads their
        /// current Value. The only decorator is a border adorner.
        /// </summary>
        protected TextVisualElementViewModel(VisualElementModel model) : base(model)
        {
            _model = model;
            DecoratorTypes = new List<Type>
            {
                typeof(Jalmenex.LibraryGraphDisplay.Controls.Adorners.BorderAdorner)
            };
            _value = model.GetProperty("Value");
            _fontSize = model.GetProperty("FontSize");
            _textColor = model.GetProperty("TextColor");

            _widthProp = model.GetProperty("Width");
            _heightProp = model.GetProperty("Height");

            // The font family is read once here, while WidthCalculation reads
            // VisualizationAdapter.CurrentFontFamily again on every call.
            _fontFamily = VisualizationAdapter.CurrentFontFamily;

        }

        #endregion

        #region Свойства

        public override double CoordinateY
        {
            get { return _model.CoordinateY; }
            set
            {
                // Moves smaller than 0.001 are ignored, and anything below 0.0001, negatives
                // included, pins to the top edge.
                if (Math.Abs(CoordinateY - value) < 0.001) return;
                if (value < 0.0001)
                {
                    _model.CoordinateY = 0;
                }
                else
                {
                    // The lower limit uses the table height for the current font size, not
                    // Model.Height. With a screen height of 240 and font size 16, maxY is 240 - 25
                    // = 215, so 230 is stored as 215. The ushort casts drop fractions, so 12.7
                    // becomes 12.
                    var maxY = VisualizationAdapter.ScreenHeight - _heightFromFontSize[FontSize];
                    if (value > maxY)
                    {
                        _model.CoordinateY = (ushort) maxY;
                    }
                    else
                    {
                        _model.CoordinateY = (ushort) value;
                    }
                }

                RaisePropertyChanged(() => CoordinateY);
            }
        }

        public override uint Height => _heightFromFontSize[FontSize];

        /// <summary>
        /// The stored value may be any type Convert can turn into a byte; a value that cannot be
        /// converted, or lies outside 0 to 255, makes Convert.ChangeType throw.
        /// </summary>
        public byte FontSize => (byte)Convert.ChangeType(_fontSize.Value, typeof(byte));

        public Brush TextColor
        {
            get
            {
                // A new brush is built on every read. The property may hold a System.Drawing.Color
                // or a colour name; both paths drop the alpha channel, so the brush is opaque.
                if (_textColor.Value is System.Drawing.Color)
                {
                    var df = (System.Drawing.Color) _textColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(df.R, df.G, df.B));
                }
                // Color.FromName gives zero components for a name it does not know, which yields
                // an opaque black brush here; a value that is neither a Color nor a string throws
                // InvalidCastException at this cast.
                System.Drawing.Color color = System.Drawing.Color.FromName((string) _textColor.Value);
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
            }
        }

        public FontFamily FontFamily => _fontFamily;

        public override UserControl View => _view;

       #endregion

        #region Методы

        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every model change is forwarded first. A FontSize change then also rewrites the
            // model's Height from the table, so the stored height follows the font, and Height is
            // raised for the view.
            RaisePropertyChanged(e.PropertyName);
            if (e.PropertyName == "FontSize")
            {
                _heightProp.Value = _heightFromFontSize[(byte)Convert.ChangeType(_fontSize.Value, typeof(byte))];
                RaisePropertyChanged(() => Height);
            }
        }

        /// <summary>
        /// Estimates the rendered width of str as the sum of each space-separated word's measured
        /// MinWidth plus one space width for each space character.
        /// </summary>
        protected double WidthCalculation(string str)
        {
            byte fontSize = (byte)Convert.ChangeType(_fontSize.Value, typeof(byte));
            var textLength = str.Length;
            var split = str.Split(' ');
            double width = 0;
            var sum = 0;
            foreach (var item in split)
            {
                var tmp = new FormattedText(item, System.Globalization.CultureInfo.CurrentCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    new Typeface(VisualizationAdapter.CurrentFontFamily,
                        new System.Windows.FontStyle(),
                        System.Windows.FontWeights.Regular,
                        System.Windows.FontStretches.Normal), 
                    fontSize,
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0)));
                width += tmp.MinWidth;
                sum += item.Length;
            }
            double spaceWidth;
            if (!_widthFromFontSize.TryGetValue(fontSize, out spaceWidth))
            {
                spaceWidth = new FormattedText(" ", System.Globalization.CultureInfo.CurrentCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    new Typeface(VisualizationAdapter.CurrentFontFamily,
                        new System.Windows.FontStyle(),
                        System.Windows.FontWeights.Regular,
                        System.Windows.FontStretches.Normal),
                    fontSize,
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0))).WidthIncludingTrailingWhitespace;
            }
            // textLength - sum counts the spaces, since Split removes only the separators. For "ab
            // cd" at size 16 this adds MinWidth("ab") + MinWidth("cd"), then 5 - 4 = 1 space times
            // 4.
            width += (textLength - sum) * spaceWidth;
            return width;
        }

        #endregion
    }
}
