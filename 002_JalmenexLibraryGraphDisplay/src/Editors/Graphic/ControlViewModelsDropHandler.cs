using GongSolutions.Wpf.DragDrop;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Drop target of the screen's control outline (the drag-and-drop library calls it; the
    /// stand-in of that library calls nothing).
    /// </summary>
    internal sealed class ControlViewModelsDropHandler : IDropTarget
    {
        private readonly VisualEditorModel _model;

        public ControlViewModelsDropHandler(VisualEditorModel model)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
        }
    }
}
