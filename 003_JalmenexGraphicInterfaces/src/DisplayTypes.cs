/*
 * Holds the display type names as string constants, each equal to its own identifier.
 */
namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Названия типов устройств.
    /// </summary>
    public static class DisplayTypes
    {
        public const string SlotDisplay = "SlotDisplay";
        public const string GraphicDisplayLowResources = "GraphicDisplayLowResources";
    }
}
