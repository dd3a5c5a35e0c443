using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    /// <summary>
    /// Класс, представляющий команду для перемещения элементов управления.
    /// </summary>
    internal class ControlsMovedHistoryCommand : IHistoryCommand
    {
        private readonly IEnumerable<IControl> _controlsAfterMove;
        private readonly IEnumerable<IControl> _controlsBeforeMove;
        private readonly IControlHost _model;

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        /// <param name="controlsAfterMove">Последовательность элементов управления после перемещения</param>
        /// <param name="controlsBeforeMove">Последовательность элементов управления перед перемещением</param>
        /// <param name="model">Модель для позиционирования элементов</param>
        public ControlsMovedHistoryCommand(IEnumerable<IControl> controlsAfterMove, IEnumerable<IControl> controlsBeforeMove, IControlHost model)
        {
            // Both sequences are copied with ToArray. Later changes to the caller's collections
            // then cannot alter this history step.
            _controlsAfterMove = controlsAfterMove?.ToArray() ?? throw new ArgumentNullException(nameof(controlsAfterMove));
            _controlsBeforeMove = controlsBeforeMove?.ToArray() ?? throw new ArgumentNullException(nameof(controlsBeforeMove));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <inheritdoc/>
        public void Execute()
        {
            // A move is replayed by removing the old state and adding the new one, not by shifting
            // positions. Undo swaps the two sets in the same order.
            _model.DeleteControls(_controlsBeforeMove);
            _model.AddControls(_controlsAfterMove);
        }

        /// <inheritdoc/>
        public void UnExecute()
        {
            _model.DeleteControls(_controlsAfterMove);
            _model.AddControls(_controlsBeforeMove);
        }
    }
}
