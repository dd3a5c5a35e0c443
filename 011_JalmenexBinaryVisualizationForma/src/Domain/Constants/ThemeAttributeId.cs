/*
 * Byte ids for two theme attributes, the selected control's border width and border color, valued
 * 20 and 21.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain.Constants
{
    internal static class ThemeAttributeId
    {
        internal const byte ControlSelectedBorderWidth = 20;
        internal const byte ControlSelectedBorderColor = 21;
    }
}
