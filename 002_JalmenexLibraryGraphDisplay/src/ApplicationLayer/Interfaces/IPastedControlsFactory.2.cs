using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    /// <summary>
    /// Предоставляет методы создания управляющих элементов для вставленных графических объектов.
    /// </summary>
    internal interface IPastedControlsFactory
    {
        /// <summary>
        /// Создает новые элементы управления для указанных.
        /// </summary>
        /// <param name="controls">
        /// Графические элементы управления.
        /// Должны содержать новые уникальные идентификаторы.
        /// </param>
        IReadOnlyCollection<IPastedControlData> Create(IReadOnlyCollection<ControlModel> controls);
    }
}
