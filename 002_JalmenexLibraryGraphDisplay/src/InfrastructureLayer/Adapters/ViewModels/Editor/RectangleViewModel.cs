/*
 * Presents a rectangle control in the editor, with BorderAdorner as its only decorator type and an
 * outline of thickness 2 drawn in the theme's control border color.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public class RectangleViewModel : VisualControlViewModel
{
    public RectangleViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager) : base(model,
        themeManager)
    {
        DecoratorTypes = new List<Type>
        {
            typeof(BorderAdorner)
        };
    }

    /// <summary>
    /// A new brush is built on each read, so it uses whatever theme is current at that moment.
    /// </summary>
    public Brush LineColor => new SolidColorBrush(ThemeManager.CurrentTheme.ControlBorderColor);

    public Thickness LineThikness => new(2);
}
