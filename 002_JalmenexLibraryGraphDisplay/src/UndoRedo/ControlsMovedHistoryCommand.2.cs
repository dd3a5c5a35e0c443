/*
 * Undo-history entry that records a move as a swap of control sets. Redo deletes the controls as
 * they were before the move and adds the moved ones, and undo does the reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    internal class ControlsMovedHistoryCommand : IHistoryCommand
    {
        private readonly IEnumerable<IControl> _controlsAfterMove;
        private readonly IEnumerable<IControl> _controlsBeforeMove;
        private readonly IControlHost _model;

        public ControlsMovedHistoryCommand(IEnumerable<IControl> controlsAfterMove, IEnumerable<IControl> controlsBeforeMove, IControlHost model)
        {
            // Both sequences are copied with ToArray, so later changes to the caller's collections
            // do not alter what is replayed. A null sequence throws before any copy.
            _controlsAfterMove = controlsAfterMove?.ToArray() ?? throw new ArgumentNullException(nameof(controlsAfterMove));
            _controlsBeforeMove = controlsBeforeMove?.ToArray() ?? throw new ArgumentNullException(nameof(controlsBeforeMove));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public void Execute()
        {
            this._model.DeleteControls(_controlsBeforeMove);
            this._model.AddControls(_controlsAfterMove);
        }

        public void UnExecute()
        {
            this._model.DeleteControls(_controlsAfterMove);
            this._model.AddControls(_controlsBeforeMove);
        }
    }
}
