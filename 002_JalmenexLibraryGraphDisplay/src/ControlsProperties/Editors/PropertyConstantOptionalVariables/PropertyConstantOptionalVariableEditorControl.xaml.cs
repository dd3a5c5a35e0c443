/*
 * Code-behind for the constant-or-variable editor view; its constructor only loads the XAML.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.PropertyConstantOptionalVariables;

using System.Windows.Controls;

public partial class PropertyConstantOptionalVariableEditorControl : UserControl
{
    public PropertyConstantOptionalVariableEditorControl()
    {
        InitializeComponent();
    }
}
