/*
 * Byte ids for three screens-manager attributes; the values 2, 11 and 12 are not contiguous.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain.Constants
{
    internal static class ScreensManagerAttributeId
    {
        internal const byte ThemeReference = 2;
        internal const byte AllVariablesCount = 11;
        internal const byte AllVariableReferences = 12;
    }
}
