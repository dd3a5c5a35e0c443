using Jalmenex.LibraryGraphDisplay.Editors;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    /// <summary>
    /// Содержит данные, необходимые для вставки графических элементов управления.
    /// </summary>
    internal sealed class PasteControlsRequest
    {
        /// <summary>
        /// Возвращает элементы управления отображения состояния переменной, визуализации и действий переключения экранов.
        /// </summary>
        public IReadOnlyCollection<ControlModel> Controls { get; }

        /// <summary>
        /// Возвращает связанные с моделями ресурсы визуализации (например, файлы изображений).
        /// </summary>
        /// <remarks>
        /// <para>Хранимые значения относятся к <see cref="Controls"/>.</para>
        /// </remarks>
        public IReadOnlyCollection<VisualizationResourceData> Resources { get; }

        /// <summary>
        /// Возвращает идентификатор экрана, в который производится вставка элементов управления.
        /// </summary>
        public Guid TargetScreenId { get; }

        /// <summary>
        /// Возвращает номер операции (в рамках текущего экрана) для вставки элементов управления.
        /// </summary>
        public int PasteOperationNumber { get; }

        /// <summary>
        /// Возвращает данные экрана, использованного для создания <see cref="Controls"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// Если параметр не задан (<see langword="null"/>), то атрибуты визуализации не будут обновляться.
        /// </para>
        /// </remarks>
        public GraphicControlsSourceMetadata? SourceMetadata { get; }

        public PasteControlsRequest(
            IReadOnlyCollection<ControlModel> controls,
            IReadOnlyCollection<VisualizationResourceData> resources,
            Guid targetScreenId,
            int pasteOperationNumber,
            GraphicControlsSourceMetadata? sourceMetadata = null)
        {
            // Null collections are rejected and empty ones are accepted. The target screen id and
            // the operation number are stored unchecked.
            Controls = controls ?? throw new ArgumentNullException(nameof(controls));
            Resources = resources ?? throw new ArgumentNullException(nameof(resources));
            TargetScreenId = targetScreenId;
            PasteOperationNumber = pasteOperationNumber;
            SourceMetadata = sourceMetadata;
        }
    }
}
