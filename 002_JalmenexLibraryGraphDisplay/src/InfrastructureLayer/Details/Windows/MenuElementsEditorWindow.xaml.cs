#nullable enable

using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;

/// <summary>
/// Логика взаимодействия для MenuElementsEditorWindow.xaml
/// </summary>
public partial class MenuElementsEditorWindow
{
    /// <summary>
    /// Конструктор 
    /// </summary>
    public MenuElementsEditorWindow()
    {
        InitializeComponent();
    }

    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }

    private void OnButtonEditTextCellClick(object sender, RoutedEventArgs e)
    {
        // Column 2 is the text cell the popup is anchored to. The row comes from SelectedIndex, so
        // the clicked row is assumed to be the selected one.
        TextEditorPopUp.PlacementTarget =  
            MenuElementsDataGrid.GetCell(MenuElementsDataGrid.SelectedIndex, 2);

        TextEditorPopUp.IsOpen = true;
    }

}
