namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Названия типов устройств.
    /// </summary>
    public enum DisplayTypes
    {
        /// <summary>
        /// The names are the device type names (nameof gives the text); Graphic and Slot are the
        /// names the display module (002) uses.
        /// </summary>
        SlotDisplay,
        GraphicDisplayLowResources,
        Slot = SlotDisplay,
        Graphic = GraphicDisplayLowResources,
    }
}
