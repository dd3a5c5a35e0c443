/*
 * Code-behind whose constructor only loads the panel's XAML content.
 */
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;

public partial class ColumnWidthPanel
{
    public ColumnWidthPanel()
    {
        InitializeComponent();
    }
}
