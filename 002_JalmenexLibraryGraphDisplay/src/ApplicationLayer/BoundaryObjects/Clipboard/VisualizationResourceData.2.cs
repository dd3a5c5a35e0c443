using Jalmenex.LibraryGraphDisplay.DomainLayer;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    /// <summary>
    /// Базовый класс для всех ресурсов визуализации.
    /// </summary>
    public abstract class VisualizationResourceData
    {
        /// <summary>
        /// Возвращает тип ресурса.
        /// </summary>
        public abstract VisualizationResourceType Type { get; }
    }
}
