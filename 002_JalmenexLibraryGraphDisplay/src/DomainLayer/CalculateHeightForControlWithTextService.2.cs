/*
 * Estimates the pixel height of a text control from its font size, border thickness and padding.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

public class CalculateHeightForControlWithTextService
{
    public double CalculateHeight(int fontSize, int borderThickness, Thickness padding)
    {
        // Example: font size 12 gives 14.5. Adding 2 for a border of 1 on each side and padding of
        // 3 top and 3 bottom gives 22.5.
        return CalculateFontSizeInPixels(fontSize) + (2 * borderThickness) + padding.Top + padding.Bottom;
    }

    public double CalculateFontSizeInPixels(int fontSize)
    {
        return (fontSize * 1.125) + 1;
    }
}
