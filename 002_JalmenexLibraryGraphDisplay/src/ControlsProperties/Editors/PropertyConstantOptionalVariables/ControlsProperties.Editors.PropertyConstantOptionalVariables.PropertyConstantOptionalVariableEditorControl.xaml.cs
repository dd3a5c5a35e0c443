/*
 * Holds the code-behind of the editor control; InitializeComponent loads its XAML markup.
 */
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.PropertyConstantOptionalVariables;

public partial class PropertyConstantOptionalVariableEditorControl : UserControl
{
    public PropertyConstantOptionalVariableEditorControl()
    {
        InitializeComponent();
    }
}
