/*
 * Estimates the pixel height of a text control from its font size, border thickness and vertical
 * padding.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[SuppressMessage("ReSharper", "ClassNeverInstantiated.Global")]
public class CalculateHeightForControlWithTextService
{
    public double CalculateHeight(int fontSize, int borderThickness, Thickness padding)
    {
        return CalculateFontSizeInPixels(fontSize)
               + 2 * borderThickness + padding.Top + padding.Bottom;
    }

    public double CalculateFontSizeInPixels(int fontSize)
    {
        // For example, a font size of 16 gives 16 * 1.125 + 1 = 19 pixels.
        return fontSize * 1.125d + 1.0d;
    }
}
