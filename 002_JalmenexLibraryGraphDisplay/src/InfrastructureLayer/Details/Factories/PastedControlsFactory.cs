/*
 * Turns a collection of control models into pasted-control data, one entry per model and in the
 * same order. Only visual control models are supported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories
{
    /// <summary>
    /// Фабрика, создающая скопированные элементы регулировки <see cref="IPastedControlData"/>.
    /// </summary>
    internal sealed class PastedControlsFactory : IPastedControlsFactory
    {
        /// <summary>
        /// Создает скопированные элементы регулировки.
        /// </summary>
        /// <param name="controls">Перечень элементов регулировки.</param>
        /// <exception cref="ArgumentNullException">Возникает, если <see langword="null"/>.</exception>
        public IReadOnlyCollection<IPastedControlData> Create(IReadOnlyCollection<ControlModel> controls)
        {
            if (controls == null)
            {
                throw new ArgumentNullException(nameof(controls));
            }

            // ToArray runs the conversion at once, so an unsupported control throws
            // NotSupportedException here and no partial result is returned. An empty input gives
            // an empty array.
            return controls.Select(CreatePastedControl).ToArray();
        }

        private static IPastedControlData CreatePastedControl(ControlModel control)
        {
            // Subclasses of VisualControlModel also match the first case. Any other type is
            // rejected, and the message names its full type name.
            return control switch
            {
                VisualControlModel visualControl => new VisualPastedControlData(visualControl),
                _ => throw new NotSupportedException("Control type " + control.GetType().FullName + " is not supported")
            };
        }
    }
}
