using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    /// <summary>
    /// Класс, представляющий команду для удаления элементов управления.
    /// </summary>
    internal class ControlsRemovedHistoryCommand : IHistoryCommand
    {
        private readonly IEnumerable<ControlToIndex> _controlsRemoved;
        private readonly IControlHost _model;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        /// <param name="controlsRemoved">Удаляемые элементы управления</param>
        /// <param name="model">Модель для удаления элементов</param>
        public ControlsRemovedHistoryCommand(IEnumerable<ControlToIndex> controlsRemoved, IControlHost model)
        {
            // The controls are copied together with their indices, so undo can restore the
            // original positions.
            _controlsRemoved = controlsRemoved?.ToArray() ?? throw new ArgumentNullException(nameof(controlsRemoved));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <inheritdoc/>
        public void Execute()
        {
            // Execute deletes by control only. The stored indices are used only on undo.
            _model.DeleteControls(_controlsRemoved.Select(c => c.Control));
        }

        /// <inheritdoc/>
        public void UnExecute()
        {
            // InsertControls reinserts each control at its recorded index, unlike the plain add in
            // ControlsAddedHistoryCommand.
            _model.InsertControls(_controlsRemoved);
        }
    }
}
