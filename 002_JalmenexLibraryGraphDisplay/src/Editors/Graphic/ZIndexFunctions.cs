using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Changes the z-order of the selected controls of a screen; the first control of the screen is
    /// at the bottom, the last at the top.
    /// </summary>
    internal static class ZIndexFunctions
    {
        public static void MoveAllSelectedToTop(VisualEditorModel model, IEnumerable<VisualControlModel> selected)
        {
            var controls = model.ControlElements.ToList();
            model.ReorderControls(controls.Except(selected).Concat(controls.Intersect(selected)));
        }

        public static void MoveAllSelectedToBottom(VisualEditorModel model, IEnumerable<VisualControlModel> selected)
        {
            var controls = model.ControlElements.ToList();
            model.ReorderControls(controls.Intersect(selected).Concat(controls.Except(selected)));
        }

        /// <summary>
        /// Each selected control swaps places with the unselected control just above it.
        /// </summary>
        public static void MoveAllSelectedUp(VisualEditorModel model, IEnumerable<VisualControlModel> selected)
        {
            var controls = model.ControlElements.ToList();
            var moved = selected.Cast<IControl>().ToList();
            for (var i = controls.Count - 2; i >= 0; i--)
            {
                if (moved.Contains(controls[i]) && !moved.Contains(controls[i + 1]))
                {
                    (controls[i], controls[i + 1]) = (controls[i + 1], controls[i]);
                }
            }
            model.ReorderControls(controls);
        }

        /// <summary>
        /// Each selected control swaps places with the unselected control just below it.
        /// </summary>
        public static void MoveAllSelectedDown(VisualEditorModel model, IEnumerable<VisualControlModel> selected)
        {
            var controls = model.ControlElements.ToList();
            var moved = selected.Cast<IControl>().ToList();
            for (var i = 1; i < controls.Count; i++)
            {
                if (moved.Contains(controls[i]) && !moved.Contains(controls[i - 1]))
                {
                    (controls[i], controls[i - 1]) = (controls[i - 1], controls[i]);
                }
            }
            model.ReorderControls(controls);
        }
    }
}
