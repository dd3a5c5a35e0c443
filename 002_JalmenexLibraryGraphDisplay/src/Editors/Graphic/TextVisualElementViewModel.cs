/*
 * Presents a text element on top of VisualElementViewModel. Its height comes from a fixed table
 * keyed by font size rather than from the model, and its width is estimated by measuring text with
 * WPF FormattedText. The constructor caches the model's Value, FontSize, TextColor, Width and
 * Height property elements. When the model reports a FontSize change, the cached Height element is
 * rewritten from the table and Height is raised again. Vertical moves are clamped using that table
 * height.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using ControlsProperties;
    using System.Linq.Expressions;
    using System.Windows;
    using System.Windows.Media;
    using Controls.Adorners;

    #endregion

    public class TextVisualElementViewModel : VisualElementViewModel
    {
        #region Fields

        protected readonly VisualElementModel _model;
        protected readonly BasePropertyElement _value;
        protected readonly BasePropertyElement _fontSize;
        protected readonly BasePropertyElement _textColor;
        protected readonly BasePropertyElement _heightProp;
        protected readonly BasePropertyElement _widthProp;
        protected readonly FontFamily _fontFamily;         
        /// <summary>
        /// Maps a font size to the element height used by Height, CoordinateY and the FontSize
        /// handler; a font size with no entry makes those lookups throw KeyNotFoundException.
        /// </summary>
        protected readonly Dictionary<byte, uint> _heightFromFontSize = new Dictionary<byte, uint> { 
            { 11, 16 }, { 13, 20 }, { 14, 20 }, { 16, 25 }, { 17, 25 }, { 19, 28 }, { 24, 36 }, { 32, 49 }, { 41, 63 }};
        /// <summary>
        /// This is the width added for each non-word character, such as a space. It has no entry
        /// for 41, so at that size WidthCalculation measures the width of a space instead.
        /// </summary>
        protected readonly Dictionary<byte, double> _widthFromFontSize = new Dictionary<byte, double> { 
            { 11, 8 }, { 13, 3 }, { 14, 3 }, { 16, 4 }, { 17, 4 }, { 19, 5 }, { 24, 7 }, { 32, 12 }};

        #endregion

        #region Protected & private methods

        /// <summary>
        /// Runs after the base constructor, which has already built the view and subscribed to the
        /// model's PropertyChanged. The font family is captured here, so FontFamily keeps returning
        /// it even if VisualizationAdapter.CurrentFontFamily changes later.
        /// </summary>
        protected TextVisualElementViewModel(VisualElementModel model) : base(model)
        {
            _model = model;
            DecoratorTypes = new List<Type> { typeof(BorderAdorner) };
            _value = model.GetProperty("Value");
            _fontSize = model.GetProperty("FontSize");
            _textColor = model.GetProperty("TextColor");
            _widthProp = model.GetProperty("Width");
            _heightProp = model.GetProperty("Height");
            _fontFamily = VisualizationAdapter.CurrentFontFamily;
        } 

        /// <summary>
        /// Every model property name is forwarded first. For FontSize, the table height is written
        /// straight into the Height property element (size 24 gives 36), and Height is raised
        /// separately because its getter reads the table, not the model.
        /// </summary>
        protected override void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            if (e.PropertyName == "FontSize")
            {
                _heightProp.Value = (object)_heightFromFontSize[(byte) Convert.ChangeType(_fontSize.Value, typeof(byte))];
                RaisePropertyChanged(() => Height);
            }
        } 

        /// <summary>
        /// Estimates how wide str renders at the current font size. Each space-separated piece is
        /// measured with FormattedText.MinWidth, then one spacing width is added per space. For "ab
        /// cd" at size 16: 5 characters minus 4 word characters leaves one space, so the result is
        /// width("ab") + width("cd") + 4.
        /// </summary>
        protected double WidthCalculation(string str)
        {
            var fontSize = (byte) Convert.ChangeType(_fontSize.Value, typeof(byte));
            var totalLength = str.Length;
            var words = str.Split(' ');
            double width = 0;
            var wordsLength = 0;
            foreach (var word in words)
            {
                var formattedText = new FormattedText(
                    word,
                    CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface(VisualizationAdapter.CurrentFontFamily, default(FontStyle), FontWeights.Regular, FontStretches.Normal),
                    fontSize,
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0)));
                width += formattedText.MinWidth;
                wordsLength += word.Length;
            }
            double spaceWidth;
            if (!_widthFromFontSize.TryGetValue(fontSize, out spaceWidth))
            {
                spaceWidth = new FormattedText(
                    " ",
                    CultureInfo.CurrentCulture,
                    FlowDirection.LeftToRight,
                    new Typeface(VisualizationAdapter.CurrentFontFamily, default(FontStyle), FontWeights.Regular, FontStretches.Normal),
                    fontSize,
                    new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0))).WidthIncludingTrailingWhitespace;
            }
            width += (totalLength - wordsLength) * spaceWidth;
            return width;
        }

        #endregion

        public override double CoordinateY
        {
            get 
            {
                return _model.CoordinateY;
            }
            set
            {
                // Works like the base setter, except that the bottom limit uses the table height.
                // With ScreenHeight 240 and font size 16 the element is 25 high, so a requested Y
                // of 300 is stored as 215.
                if (Math.Abs(CoordinateY - value) < 0.001) return;
                if (value < 0.0001)
                {
                    _model.CoordinateY = 0;
                }
                else
                {
                    var tmpHeight = VisualizationAdapter.ScreenHeight - _heightFromFontSize[FontSize];
                    if (value > tmpHeight)
                    {
                        _model.CoordinateY = (ushort)tmpHeight;
                    }
                    else
                    {
                        _model.CoordinateY = (ushort)value;
                    }
                }
                RaisePropertyChanged(() => CoordinateY);
            }
        }
        public override uint Height
        {
            get { return _heightFromFontSize[FontSize]; }
        }
        public byte FontSize
        {
            // Convert.ChangeType accepts any convertible stored type; a value outside 0–255 throws
            // OverflowException.
            get { return (byte) Convert.ChangeType(_fontSize.Value, typeof(byte));  }
        }
        public Brush TextColor
        {
            get
            {
                // The color may be stored as a System.Drawing.Color or as a color name; either way
                // alpha is dropped, so the brush is opaque.
                if (_textColor.Value is System.Drawing.Color)
                {
                    var tmpColor = (System.Drawing.Color) _textColor.Value;
                    return new SolidColorBrush(
                        System.Windows.Media.Color.FromRgb(tmpColor.R, tmpColor.G, tmpColor.B));
                }
                var systemColor = System.Drawing.Color.FromName((string)_textColor.Value);
                return new SolidColorBrush(
                    System.Windows.Media.Color.FromRgb(systemColor.R, systemColor.G, systemColor.B));
            }
        }
        public FontFamily FontFamily
        {
            get { return _fontFamily; }
        }
        public override System.Windows.Controls.UserControl View
        {
            get { return _view; }
        }
    }
}
