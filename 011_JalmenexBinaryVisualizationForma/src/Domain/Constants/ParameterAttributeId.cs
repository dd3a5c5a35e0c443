/*
 * Byte ids for the ten parameter attributes, numbered 1 through 10 without gaps.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain.Constants
{
    internal static class ParameterAttributeId
    {
        /// <summary>
        /// These values overlap with AxisAttributeId, TrendAttributeId and StringAttributeId, so an
        /// id is only meaningful together with its object type.
        /// </summary>
        internal const byte Variable = 1;
        internal const byte Name = 2;
        internal const byte MeasuringUnit = 3;
        internal const byte CharactersCount = 4;
        internal const byte DecimalPlaces = 5;
        internal const byte DisplayFormat = 6;
        internal const byte ValuesList = 7;
        internal const byte Visibility = 8;
        internal const byte TimeFormat = 9;
        internal const byte ShowZeros = 10;
    }
}
