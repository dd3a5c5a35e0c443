/*
 * Byte ids for the eight axis attributes, numbered 1 through 8 without gaps.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain.Constants
{
    internal static class AxisAttributeId
    {
        /// <summary>
        /// These ids are unique only within this class, since other attribute classes reuse the
        /// same numbers.
        /// </summary>
        internal const byte FontSize = 1;
        internal const byte Color = 2;
        internal const byte Thickness = 3;
        internal const byte MinorTicksVisibility = 4;
        internal const byte MinValue = 5;
        internal const byte MaxValue = 6;
        internal const byte Visibility = 7;
        internal const byte AxisType = 8;
    }
}
