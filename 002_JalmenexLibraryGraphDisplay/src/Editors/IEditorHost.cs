namespace Jalmenex.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// Хост редакторов экранов: открытие редактора, выделение элемента, масштаб, история изменений.
    /// </summary>
    public interface IEditorHost
    {
        void OpenEditor(object editor, double scaleValue, Guid treeNode, Guid screen);

        void ElementSelected(Guid id, string title, object element, Guid editor);

        void UpdateZoomValue(double scale, Guid screen);

        object UnwrapObjectFromDropData(object data);

        void UpdateUndoRedoState(Guid editor, bool canUndo, bool canRedo);
    }
}
