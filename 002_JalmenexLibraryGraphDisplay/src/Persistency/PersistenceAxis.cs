/*
 * Serializable settings for one chart axis: font size, colour stored as a long, thickness,
 * visibility of the axis and of its minor ticks, and the minimum and maximum values.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    [Serializable]
    internal sealed class PersistenceAxis
    {
        public DefaultFontsSizes FontSize { get; set; }
        public long Color { get; set; }
        public AxisThickness Thickness { get; set; }
        public bool IsVisible { get; set; }
        public bool AreMinorTicksVisible { get; set; }
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
    }
}
