/*
 * Builds an adorner for a UI element from a requested adorner type, matching that type exactly
 * against five known adorner classes.
 */
using System;
using System.Windows.Documents;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;

namespace Jalmenex.LibraryGraphDisplay.Factories;

public static class AdornerFactory
{
    public static Adorner CreateAdorner(Type adornerType, System.Windows.UIElement element)
    {
        Adorner adorner;

        if (adornerType == typeof(BorderAdorner))
        {
            adorner = new BorderAdorner(element);
        }
        else if (adornerType == typeof(ResizingAdorner))
        {
            adorner = new ResizingAdorner(element);
        }
        else if (adornerType == typeof(UniformResizingAdorner))
        {
            adorner = new UniformResizingAdorner(element);
        }
        else if (adornerType == typeof(WidthResizingOnlyAdorner))
        {
            adorner = new WidthResizingOnlyAdorner(element);
        }
        else if (adornerType == typeof(BindedToControlVariablesAdorner))
        {
            adorner = new BindedToControlVariablesAdorner(element);
        }
        else
        {
            // The comparisons are exact, so subclasses of the listed adorners and any other type
            // end here with an ArgumentException that carries no message.
            throw new ArgumentException();
        }

        return adorner;
    }
}
