/*
 * Exposes a graph element's background colour, net colour and net thickness to the view, and hands
 * out the underlying model through IntGraphModel. Colours are stored either as a
 * System.Drawing.Color or as a colour name, and each read converts them to a new opaque WPF brush.
 * Unlike the circle and rectangle view models, this class overrides no change handling and
 * subscribes to no property events.
 */
using System; 
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
    public class IntGraphViewModel : VisualElementViewModel
    {
        private readonly VisualElementModel _intGraphModel;
        private readonly BasePropertyElement _netColor;
        private readonly BasePropertyElement _backgroundColor;
        private readonly BasePropertyElement _netThickness;

        public IntGraphViewModel(VisualElementModel model) : base(model)
        {
            _intGraphModel = model;
            // Border plus free resizing, the same adorner pair the bar uses.
            DecoratorTypes = new List<Type>
            {
                typeof (BorderAdorner),
                typeof (ResizingAdorner)
            };
            _backgroundColor = model.GetProperty("BackgroundColor");
            _netColor = model.GetProperty("NetColor");
            _netThickness = model.GetProperty("NetThickness");
        }

        public Brush BackgroundColor
        {
            get
            {
                // A Color value is converted directly. Any other value is cast to string, so a
                // non-string value throws InvalidCastException.
                if (_backgroundColor.Value is System.Drawing.Color)
                {
                    var backgroundColor = (System.Drawing.Color)_backgroundColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
                var color1 = System.Drawing.Color.FromName((string)_backgroundColor.Value);
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color1.R, color1.G, color1.B));
            }
        }
        /// <summary>
        /// Same conversion as BackgroundColor, applied to the net colour property.
        /// </summary>
        public Brush NetColor
        {
            get
            {
                if (_netColor.Value is System.Drawing.Color)
                {
                    var netColor = (System.Drawing.Color)_netColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(netColor.R, netColor.G, netColor.B));
                }
                var color = System.Drawing.Color.FromName((string)_netColor.Value);
                return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
            }
        }
        /// <summary>
        /// Unboxing cast, so the stored value must be a boxed byte.
        /// </summary>
        public byte NetThickness => (byte)_netThickness.Value;
        public VisualElementModel IntGraphModel => _intGraphModel;

    }
}
