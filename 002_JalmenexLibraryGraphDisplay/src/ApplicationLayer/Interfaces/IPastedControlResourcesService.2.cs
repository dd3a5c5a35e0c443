using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    /// <summary>
    /// Обновляет объекты ресурсов визуализации переименованного приложения.
    /// </summary>
    internal interface IPastedControlResourcesService
    {
        /// <summary>
        /// Синхронизирует ресурсы визуализации в соответствии с указанными элементами.
        /// </summary>
        /// <param name="visualizationResources">Вставленные ресурсы визуализации.</param>
        void AddResources(IReadOnlyCollection<VisualizationResourceData> visualizationResources);
    }
}
