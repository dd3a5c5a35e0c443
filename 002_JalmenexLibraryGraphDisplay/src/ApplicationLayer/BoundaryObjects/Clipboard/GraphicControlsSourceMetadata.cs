using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard
{
    /// <summary>
    /// Содержит данные, описывающие экран буфера обмена.
    /// </summary>
    internal sealed class GraphicControlsSourceMetadata
    {
        /// <summary>
        /// Возвращает уникальный идентификатор экрана.
        /// </summary>
        public Guid SourceScreenId { get; }

        /// <summary>
        /// Возвращает ширину экрана элемента управления.
        /// </summary>
        public double SourceScreenWidth { get; }

        /// <summary>
        /// Возвращает высоту экрана элемента управления.
        /// </summary>
        public double SourceScreenHeight { get; }

        /// <summary>
        /// Records the screen the controls were copied from. Width and height are doubles stored
        /// without checks, so zero or negative sizes are kept as given.
        /// </summary>
        public GraphicControlsSourceMetadata(Guid sourceScreenId, double sourceScreenWidth, double sourceScreenHeight)
        {
            SourceScreenId = sourceScreenId;
            SourceScreenWidth = sourceScreenWidth;
            SourceScreenHeight = sourceScreenHeight;
        }
    }
}
