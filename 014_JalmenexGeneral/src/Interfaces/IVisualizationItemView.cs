/*
 * Extends IDocumentContainer with a view scale, zoom calls, events for scale, selection and
 * document changes, and the currently selected elements.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.General.Interfaces
{
    public interface IVisualizationItemView : IDocumentContainer
    {
        event EventHandler ScaleChanged;

        float Scale { get; }

        /// <summary>
        /// The scale as the screen editor shows it (1 is 100%).
        /// </summary>
        float ScaleValue { get; }

        bool Zoom(float value);

        bool ZoomOut();

        bool ZoomIn();

        event EventHandler SelectionChanged;
        event EventHandler DocumentModified;
        IEnumerable<ISelectableElement> GetSelectedElements();

    }
}
