/*
 * Recomputes integer column widths so their sum hits a target total. Proportional rescaling gives
 * the rounding remainder to the widest column. A single-column edit is absorbed by the columns
 * after it, then those before it, with none dropping below the minimum.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer;

internal sealed class ResizeColumnWidthService
{
    public IEnumerable<int> CalculateByControlWidthChange(
        IEnumerable<double> oldColumnWidths,
        double oldWidth,
        double newWidth,
        double minColumnWidth)
    {
        // Example: 100, 100, 100 scaled from 300 to 400 rounds each to 133, totalling 399.
        double ratio = Convert.ToDouble(newWidth) / Convert.ToDouble(oldWidth);

        List<int> calculatedWidths = oldColumnWidths
            .Select(item => Math.Round(Convert.ToDouble(item) * ratio))
            .Select(item => Math.Max(minColumnWidth, item))
            .Select(newValue => (int) newValue)
            .ToList();

        int difference = (int) newWidth - calculatedWidths.Sum();

        // The 1 left over goes to the first widest column, giving 134, 133, 133.
        int maxColumnWidthIndex = calculatedWidths.IndexOf(calculatedWidths.Max());
        calculatedWidths[maxColumnWidthIndex] += difference;

        return calculatedWidths;
    }

    public IEnumerable<int> CalculateByOneColumnWidthChange(
        IEnumerable<int> oldColumnWidths,
        int changedColumnIndex,
        int newColumnWidth,
        int minColumnWidth)
    {
        List<int> newWidths = new(oldColumnWidths);
        // Every later step restores the sum to this original total.
        int tableWidth = newWidths.Sum();

        if (IsNewColumnWidthMoreThanTableWidth() || IsChangedColumnIndexExceedColumnsCount())
        {
            throw new InvalidOperationException();
        }

        newWidths[changedColumnIndex] = newColumnWidth;

        // Example, min 50, widths 100, 100, 100, column 1 set to 180: column 2 would drop to 20
        // and is clamped to 50, then column 0 takes the remaining -30, giving 70, 180, 50.
        for (int leftColumnIndex = changedColumnIndex + 1;
            leftColumnIndex < newWidths.Count;
            leftColumnIndex++)
        {
            if (!TryChangeColumnWidthByIndex(leftColumnIndex))
            {
                break;
            }
        }

        for (int rightColumnIndex = changedColumnIndex - 1;
            rightColumnIndex >= 0;
            rightColumnIndex--)
        {
            if (!TryChangeColumnWidthByIndex(rightColumnIndex))
            {
                break;
            }
        }

        return newWidths;

        bool IsNewColumnWidthMoreThanTableWidth()
        {
            return newColumnWidth + (minColumnWidth * (newWidths.Count - 1)) > tableWidth;
        }

        bool IsChangedColumnIndexExceedColumnsCount()
        {
            return newWidths.Count < changedColumnIndex + 1;
        }

        bool TryChangeColumnWidthByIndex(int index)
        {
            // Zero means the total is restored, which ends both walks.
            int easing = tableWidth - newWidths.Sum();

            if (easing == 0)
            {
                return false;
            }

            newWidths[index] += easing;

            // After clamping, the next column in the walk takes what is still left.
            if (newWidths[index] < minColumnWidth)
            {
                newWidths[index] = minColumnWidth;
            }

            return true;
        }
    }
}
