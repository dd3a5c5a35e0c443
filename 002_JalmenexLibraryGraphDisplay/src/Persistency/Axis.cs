/*
 * Plain serializable data for a chart's two axes, stored as given with no checks. The group pairs
 * an X and a Y axis. Each axis keeps its font size, color, line thickness, visibility, whether
 * minor ticks are shown, and its minimum and maximum values.
 */
using System;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal class PersistenceAxesGroup
    {
        public PersistenceAxis AxisX { get; set; }

        public PersistenceAxis AxisY { get; set; }

        public PersistenceAxesGroup(
            PersistenceAxis axisX,
            PersistenceAxis axisY)
        {
            AxisX = axisX;
            AxisY = axisY;
        }
    }

    [Serializable]
    internal sealed class PersistenceAxis
    {
        public DefaultFontsSizes FontSize { get; set; }
        /// <summary>
        /// The color is kept as a plain long.
        /// </summary>
        public long Color { get; set; }
        public AxisThickness Thickness { get; set; }
        public bool IsVisible { get; set; }
        public bool AreMinorTicksVisible { get; set; }
        /// <summary>
        /// The MinValue and MaxValue pair gives the stored axis range.
        /// </summary>
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
