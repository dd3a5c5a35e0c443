/*
 * Builds a fixed 320 by 240 WPF canvas that previews a visualization style. The canvas background
 * is bound to the style's background color, and a hard-coded table places up to seven control
 * views into a three-row grid. Build walks that table and looks up each control type's style. It
 * turns the placement into a pixel rectangle, creates a view bound to that style and wraps it in a
 * margined Border positioned on the canvas. Where the view's root element binds Width and Height
 * straight to the style, those bindings are replaced by ones that pass the cell's free size to a
 * ClampSizeConverter.
 */
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Color = System.Windows.Media.Color;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Preview;

internal static class StylePreviewPanelBuilder
{
    public const int CanvasWidth = 320;
    public const int CanvasHeight = 240;

    /// <summary>
    /// Each row is split horizontally into 100 units, and a placement's start plus span must stay
    /// within them.
    /// </summary>
    private const int RowsCount = 3;
    private const double UnitsPerRow = 100.0;
    private const double CellMargin = 6.0;

    public static Canvas Build(VisualizationStyleViewModel style)
    {
        Canvas canvas = new()
        {
            Width = CanvasWidth,
            Height = CanvasHeight
        };

        // The binding is live, so editing BackgroundColor on StyleParameters repaints the preview
        // through the shared ColorToBrush converter.
        canvas.SetBinding(Panel.BackgroundProperty,
            new Binding(nameof(VisualizationStyleViewModel.StyleParameters.BackgroundColor))
            {
                Source = style.StyleParameters,
                Converter = ColorToBrush
            });

        foreach ((string controlType, int row, double startUnit, double span) in GetControlPlacements())
        {
            // If the style lists one control type more than once, only the first entry is shown. A
            // type missing from the style leaves its cell empty instead of failing.
            ControlStyleViewModel? controlStyle = style.ControlStyles.FirstOrDefault(
                item => item.ControlType == controlType);

            if (controlStyle is null)
            {
                continue;
            }

            canvas.Children.Add(CreateControlInCell(controlStyle, row, startUnit, span));
        }

        return canvas;
    }

    private static IReadOnlyList<(string ControlType, int Row, double StartUnit, double Span)> GetControlPlacements()
    {
        // Row 0 uses 60+20+20 units, row 1 uses 60+40 and row 2 uses 50+50, so each row is filled
        // without overlap. An edited entry must keep start plus span within 100, or GetCellRect
        // throws.
        return
        [
            ("DynamicTextModel",        0, 0.0,  60.0),
            ("IndicationModel",           0, 60.0, 20.0),
            ("PolygonModel",              0, 80.0, 20.0),

            ("BarModel",                  1, 0.0,  60.0),
            ("TumblerModel",              1, 60.0, 40.0),

            ("FloatIntegerEditorModel",   2, 0.0,  50.0),
            ("ButtonModel",               2, 50.0, 50.0)
        ];
    }

    private static Rect GetCellRect(int row, double startUnit, double span)
    {
        // Rejects rows outside 0..2 and spans that run past unit 100, so a bad placement fails
        // loudly instead of drawing off the canvas.
        if (row < 0 || row >= RowsCount)
        {
            throw new ArgumentOutOfRangeException(nameof(row));
        }

        if (startUnit < 0.0 || startUnit + span > UnitsPerRow)
        {
            throw new ArgumentOutOfRangeException(nameof(startUnit));
        }

        // Example: IndicationModel (row 0, start 60, span 20) gives x = 320*60/100 = 192, width
        // 64, y = 0 and height 240/3 = 80.
        double x = CanvasWidth * startUnit / UnitsPerRow;
        double width = CanvasWidth * span / UnitsPerRow;
        double y = CanvasHeight * row / (double) RowsCount;
        double height = CanvasHeight / (double) RowsCount;

        return new Rect(x, y, width, height);
    }

    private static UIElement CreateControlInCell(
        ControlStyleViewModel controlStyle,
        int row,
        double startUnit,
        double span)
    {
        Rect cellRect = GetCellRect(row, startUnit, span);

        // The margin is taken from both sides, so the 64 by 80 cell above leaves a 52 by 68 area,
        // and the Border is placed at (198, 6).
        double availableWidth = cellRect.Width - CellMargin * 2.0;
        double availableHeight = cellRect.Height - CellMargin * 2.0;

        UserControl view = ViewFactory.CreateView(controlStyle.ControlType);
        // The view's own bindings resolve against this control style.
        view.DataContext = controlStyle;
        // This must run after the view is created, because it inspects the bindings the view's
        // content already has.
        LimitViewSize(view, controlStyle, availableWidth, availableHeight);
        // The view is centred inside the fixed-size Border, so any size the view has left over is
        // split evenly around it.
        view.HorizontalAlignment = HorizontalAlignment.Center;
        view.VerticalAlignment = VerticalAlignment.Center;

        Border border = new()
        {
            Width = availableWidth,
            Height = availableHeight,
            Child = view
        };

        Canvas.SetLeft(border, cellRect.X + CellMargin);
        Canvas.SetTop(border, cellRect.Y + CellMargin);

        return border;
    }

    /// <summary>
    /// One instance of each converter is shared by every binding this class creates.
    /// </summary>
    private static readonly ClampSizeConverter ClampSize = new();
    private static readonly Details.WpfExtensions.ColorToSolidBrushConverter ColorToBrush = new();

    private static void LimitViewSize(UserControl view, ControlStyleViewModel controlStyle, double availableWidth, double availableHeight)
    {
        // Nothing is replaced unless the root content is a FrameworkElement with both Width and
        // Height bound by plain property paths. Otherwise the view keeps its own bindings.
        if (view.Content is not FrameworkElement element ||
            !IsSizeBinding(element, FrameworkElement.WidthProperty) ||
            !IsSizeBinding(element, FrameworkElement.HeightProperty))
        {
            return;
        }

        element.SetBinding(FrameworkElement.WidthProperty, CreateLimitedSizeBinding(nameof(ControlStyleViewModel.Width), controlStyle, availableWidth));
        element.SetBinding(FrameworkElement.HeightProperty, CreateLimitedSizeBinding(nameof(ControlStyleViewModel.Height), controlStyle, availableHeight));
    }

    private static bool IsSizeBinding(FrameworkElement element, DependencyProperty property)
    {
        Binding? binding = BindingOperations.GetBinding(element, property);
        // GetBinding returns null for an unbound property or for a non-Binding binding such as a
        // MultiBinding, which makes this false. A match needs the path text to equal the property
        // name, for example "Width".
        return binding?.Path?.Path == property.Name;
    }

    private static Binding CreateLimitedSizeBinding(string path, ControlStyleViewModel controlStyle, double limit)
    {
        // Source is set explicitly to the control style, and the cell's free width or height
        // travels as ConverterParameter, for example 52.0 for the cell above.
        return new Binding(path)
        {
            Source = controlStyle,
            Converter = ClampSize,
            ConverterParameter = limit
        };
    }
}
