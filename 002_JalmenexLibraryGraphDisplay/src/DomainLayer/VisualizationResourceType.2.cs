namespace Jalmenex.LibraryGraphDisplay.DomainLayer
{
    /// <summary>
    /// Определяет типы ресурсов, относящихся к визуализации.
    /// </summary>
    public enum VisualizationResourceType
    {
        /// <summary>
        /// Иллюстрация.
        /// </summary>
        Image
    }
}
