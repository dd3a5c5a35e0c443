/*
 * Presents an element with a background color and three state colors. Each color is stored as a
 * property element and turned into an opaque WPF brush every time it is read. The constructor
 * looks up the four property elements once by name and registers border and uniform resizing
 * adorners. Unlike the size-aware view models, this one overrides no size or change handling and
 * only adds color getters and the typed View.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    using ControlsProperties;
    using System.Drawing;
    using System.Reflection;
    using Size = System.Windows.Size;
    using Point = System.Windows.Point;
    using Brush = System.Windows.Media.Brush;

    public class MultiStateViewModel : VisualElementViewModel
    {
        /// <summary>
        /// для Primitive.MultiState
        /// </summary>
        private readonly VisualElementModel _multiStateModel;

        private readonly BasePropertyElement _background;
        private readonly BasePropertyElement _firstStateColor;
        private readonly BasePropertyElement _secondStateColor;
        private readonly BasePropertyElement _thirdStateColor;

        public MultiStateViewModel(VisualElementModel model) : base(model)
        {
            _multiStateModel = model;
            DecoratorTypes = new List<Type>
            {
                typeof(BorderAdorner),
                typeof(UniformResizingAdorner)
            };
            // These are looked up once, and the brush getters below read the cached elements on
            // every call.
            _background = model.GetProperty("BackgroundColor");
            _firstStateColor = model.GetProperty("FirstStateColor");
            _secondStateColor = model.GetProperty("SecondStateColor");
            _thirdStateColor = model.GetProperty("ThirdStateColor");
        }

        public Brush BackgroundColor
        {
            get
            {

                // Two storage forms are accepted: a System.Drawing.Color, copied by R, G and B, or
                // a string passed to Color.FromName. The alpha channel is dropped, so the brush is
                // always opaque.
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

        public Brush FirstStateColor
        {
            get
            {

                // Same conversion for the first state. A new brush is created on each read, so
                // bindings get a fresh object whenever they query again.
                if (_firstStateColor.Value is System.Drawing.Color)
                {
                    Color value = (Color)_firstStateColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    Color backgroundColor = Color.FromName((string)_firstStateColor.Value);
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
                
            }
        }

        public Brush SecondStateColor
        {
            get
            {

                // Same conversion for the second state color.
                if (_secondStateColor.Value is System.Drawing.Color)
                {
                    Color value = (Color)_secondStateColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    Color backgroundColor = Color.FromName((string)_secondStateColor.Value);
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
                
            }
        }

        public Brush ThirdStateColor
        {
            get
            {

                // Same conversion for the third state color; a value that is neither a Color nor a
                // string throws InvalidCastException at the string cast.
                if (_thirdStateColor.Value is System.Drawing.Color)
                {
                    Color value = (Color)_thirdStateColor.Value;
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(value.R, value.G, value.B));
                }
                else
                {
                    Color backgroundColor = Color.FromName((string)_thirdStateColor.Value);
                    return new SolidColorBrush(System.Windows.Media.Color.FromRgb(backgroundColor.R, backgroundColor.G, backgroundColor.B));
                }
                
            }
        }

        public override System.Windows.Controls.UserControl View
        {
            get
            {
                // Casts the base view object to UserControl; a view of another type throws
                // InvalidCastException.
                return (UserControl) _view;
            }
        }
    }
}
