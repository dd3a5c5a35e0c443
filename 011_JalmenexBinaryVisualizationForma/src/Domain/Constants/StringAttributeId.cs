/*
 * Byte ids for the five string-object attributes, numbered 1 through 5; the same numbers appear in
 * other attribute classes.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain.Constants
{
    internal static class StringAttributeId
    {
        internal const byte StringType = 1;
        internal const byte Text = 2;
        internal const byte VariableValue = 3;
        internal const byte ActionGroupReference = 4;
        internal const byte VariableReference = 5;
    }
}
