/*
 * Code-behind for the style drop-down view; the constructor only loads its XAML.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.StyleSelection.Views;

using System.Windows;
using System.Windows.Controls;

public partial class StyleSelectionEditorControl : UserControl
{
    public StyleSelectionEditorControl()
    {
        InitializeComponent();
    }
}
