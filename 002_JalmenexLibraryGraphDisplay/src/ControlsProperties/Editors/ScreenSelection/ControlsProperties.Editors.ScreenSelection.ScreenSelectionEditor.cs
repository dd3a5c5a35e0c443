/*
 * Only declares a modal edit style; editing falls back to the base UITypeEditor, which returns the
 * value unchanged.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ScreenSelection;

public class ScreenSelectionEditor : UITypeEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
        return UITypeEditorEditStyle.Modal;
    }
}
