/*
 * Undo-history entry for removed controls, each stored with an index. Redo deletes just the
 * controls, and undo passes the control-index pairs to InsertControls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    internal class ControlsRemovedHistoryCommand : IHistoryCommand
    {
        private readonly IEnumerable<ControlToIndex> _controlsRemoved;
        private readonly IControlHost _model;

        public ControlsRemovedHistoryCommand(IEnumerable<ControlToIndex> controlsRemoved, IControlHost model)
        {
            // The pairs are copied to an array at construction so they stay fixed across repeated
            // undo and redo.
            _controlsRemoved = controlsRemoved?.ToArray() ?? throw new ArgumentNullException(nameof(controlsRemoved));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public void Execute()
        {
            this._model.DeleteControls(_controlsRemoved.Select(c => c.Control));
        }

        public void UnExecute()
        {
            _model.InsertControls(_controlsRemoved);
        }
    }
}
