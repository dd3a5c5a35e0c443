using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    /// <summary>
    /// Интерфейс, предоставляющий набор методов для вставки элементов управления на экран визуализации.
    /// </summary>
    internal interface IPasteControlOnScreenService
    {
        /// <summary>
        /// Производит вставку ранее создаваемых элементов управления с<br/>
        /// добавлением записей в список запрашиваемых переменных с целью<br/>
        /// обновления данных при необходимости.
        /// </summary>
        /// <param name="request">Параметры запроса <see cref="PasteControlsRequest"/>.</param>
        /// <param name="controlHost">Управляет хост-контролом для добавления элементов.</param>
        void Paste(PasteControlsRequest request, IControlHost controlHost);
    }
}
