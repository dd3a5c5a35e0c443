using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    /// <summary>
    /// Класс, представляющий команду для добавления элементов управления.
    /// </summary>
    internal class ControlsAddedHistoryCommand : IHistoryCommand
    {
        /// <summary>
        /// The sequence is stored without copying, unlike the move and remove commands. It is
        /// therefore enumerated again on each Execute and UnExecute.
        /// </summary>
        private readonly IEnumerable<IControl> _controlsAdded;
        private readonly IControlHost _model;
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        /// <param name="controlsAdded">Последовательность добавляемых элементов управления</param>
        /// <param name="model">Модель для добавления элементов</param>
        public ControlsAddedHistoryCommand(IEnumerable<IControl> controlsAdded,IControlHost model)
        {
            _controlsAdded = controlsAdded ?? throw new ArgumentNullException(nameof(controlsAdded));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }
        /// <inheritdoc/>
        public void Execute()
        {
            _model.AddControls(_controlsAdded);
        }

        /// <inheritdoc/>
        public void UnExecute()
        {
            // Undo deletes the same instances that Execute added, so the sequence must yield them
            // on every enumeration.
            _model.DeleteControls(_controlsAdded);
        }
    }
}
