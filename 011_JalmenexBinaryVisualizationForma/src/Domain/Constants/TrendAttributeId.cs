/*
 * Byte ids for the four trend attributes: variable, visibility variable, line color and line
 * thickness, numbered 1 through 4.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain.Constants
{
    internal static class TrendAttributeId
    {
        internal const byte Variable = 1;
        internal const byte VisibilityVariable = 2;
        internal const byte LineColor = 3;
        internal const byte LineThickness = 4;
    }
}
