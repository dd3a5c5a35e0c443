/*
 * Declares a modal edit style for the property grid and keeps the base UITypeEditor EditValue.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ScreenSelection;

using System.ComponentModel;
using System.Drawing.Design;

public class ScreenSelectionEditor : UITypeEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        return UITypeEditorEditStyle.Modal;
    }
}
