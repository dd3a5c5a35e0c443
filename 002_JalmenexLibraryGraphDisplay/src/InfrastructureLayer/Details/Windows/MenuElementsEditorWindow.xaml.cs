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
        // Column 2 is the text cell the popup is anchored to. The row is the one that contains
        // the clicked button.
        if (sender is not FrameworkElement element ||
            DataGridRow.GetRowContainingElement(element) is not { } row)
            return;

        TextEditorPopUp.PlacementTarget =  
            MenuElementsDataGrid.GetCell(row.GetIndex(), 2);

        TextEditorPopUp.IsOpen = true;
    }

}
