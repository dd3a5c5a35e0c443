namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// Вид дисплея, для которого создаются элементы (графический или слотовый).
    /// </summary>
    public enum DisplayTypes
    {
        Graphic,
        Slot
    }
}
