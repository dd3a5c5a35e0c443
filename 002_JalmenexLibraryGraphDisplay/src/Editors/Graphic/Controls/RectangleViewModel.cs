/*
 * Exposes a rectangle control's border look: a brush built from the current theme's border color
 * on every read, a fixed 2-unit line, and a BorderAdorner as its decorator.
 */
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class RectangleViewModel : VisualControlViewModel
    {
        public RectangleViewModel(VisualControlModel model)
            : base(model)
        {
            DecoratorTypes = new List<Type>() { typeof(BorderAdorner) };
        }
        public Brush LineColor => new SolidColorBrush(_themeManager.CurrentTheme.ControlBorderColor);
        public Thickness LineThikness => new Thickness(2);
    }
}
