/*
 * Byte codes that tell dynamic strings, 0, from static strings, 1.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain.Constants
{
    internal static class StringType
    {
        internal const byte DynamicString = 0;
        internal const byte StaticString = 1;
    }
}
