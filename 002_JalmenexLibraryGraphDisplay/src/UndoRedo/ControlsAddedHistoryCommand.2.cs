/*
 * Undo-history entry for controls added to a host: redo adds the same controls again and undo
 * deletes them.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.UndoRedo
{
    internal class ControlsAddedHistoryCommand : IHistoryCommand
    {
        /// <summary>
        /// The sequence is kept as given rather than copied into an array, so Execute and UnExecute
        /// each enumerate it afresh.
        /// </summary>
        private readonly System.Collections.Generic.IEnumerable<IControl> _controlsAdded;
        private readonly IControlHost _model;

        public ControlsAddedHistoryCommand(System.Collections.Generic.IEnumerable<IControl> controlsAdded, IControlHost model)
        {
            _controlsAdded = controlsAdded ?? throw new ArgumentNullException(nameof(controlsAdded));
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }

        public void Execute()
        {
            this._model.AddControls(this._controlsAdded);
        }

        public void UnExecute()
        {
            this._model.DeleteControls(_controlsAdded);
        }
    }
}
