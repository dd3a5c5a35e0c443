/*
 * Byte type ids for visual objects, grouped by family; most families have an item, a group and a
 * collection id, and all seventeen values are distinct.
 */
namespace Jalmenex.BinaryVisualizationFormat.Domain.Constants
{
    internal static class VisualObjectTypeId
    {
        //Strings
        internal const byte String = 10;
        /// <summary>
        /// Strings and actions mix high group ids, 253 and 252, with low item and collection ids.
        /// </summary>
        internal const byte GroupStrings = 253;
        internal const byte StringCollection = 5;

        //Actions
        internal const byte Action = 23;
        internal const byte GroupActions = 252;
        internal const byte ActionsCollection = 22;

        //Theme
        internal const byte ThemesCollection = 254;
        /// <summary>
        /// Theme uses 255, the largest byte value, and the theme family has no group id.
        /// </summary>
        internal const byte Theme = 255;

        //Trends
        internal const byte Trend = 247;
        /// <summary>
        /// Trends, axes and parameters each take three consecutive ids in the order item, group,
        /// collection, together spanning 241 to 249.
        /// </summary>
        internal const byte TrendGroup = 248;
        internal const byte TrendCollection = 249;

        //Axes
        internal const byte Axis = 244;
        internal const byte AxesGroup = 245;
        internal const byte AxesCollection = 246;

        //Parameters
        internal const byte Parameter = 241;
        internal const byte ParameterGroup = 242;
        internal const byte ParameterCollection = 243;
    }
}
