using Jalmenex.LibraryGraphDisplay.Editors;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    /// <summary>
    /// Содержит данные, достаточные для импорта визуальных элементов управления (с существующим реквизитом).
    /// </summary>
    internal sealed class GraphicControlsClipboardData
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
        /// Возвращает данные, описывающие экран, использованный для создания <see cref="Controls"/>.
        /// </summary>
        public GraphicControlsSourceMetadata? SourceMetadata { get; }

        /// <summary>
        /// Controls and Resources must not be null, but empty collections are fine. SourceMetadata
        /// may be null.
        /// </summary>
        public GraphicControlsClipboardData(IReadOnlyCollection<ControlModel> controls,
                                            IReadOnlyCollection<VisualizationResourceData> resources,
                                            GraphicControlsSourceMetadata? sourceMetadata)
        {
            Controls = controls ?? throw new ArgumentNullException(nameof(controls));
            Resources = resources ?? throw new ArgumentNullException(nameof(resources));
            SourceMetadata = sourceMetadata;
        }

        /// <summary>
        /// Clipboard content with no controls, no resources and no source screen. Array.Empty
        /// returns shared instances, so no arrays are allocated per call.
        /// </summary>
        public static GraphicControlsClipboardData AsEmpty()
        {
            return new GraphicControlsClipboardData(Array.Empty<ControlModel>(),
                                                    Array.Empty<VisualizationResourceData>(),
                                                    sourceMetadata: null);
        }
    }
}
