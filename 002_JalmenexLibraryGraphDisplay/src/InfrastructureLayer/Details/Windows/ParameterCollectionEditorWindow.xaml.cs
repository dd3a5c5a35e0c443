#nullable enable

using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;

/// <summary>
/// Логика взаимодействия для ParameterCollectionEditorWindow.xaml
/// </summary>
public partial class ParameterCollectionEditorWindow
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public ParameterCollectionEditorWindow()
    {
        InitializeComponent();
    }

    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }

    private void OnButtonEditStringGroupClick(object sender, RoutedEventArgs e)
    {
        // Column 8 holds the string group cell the popup is anchored to. The row is the one that
        // contains the clicked button.
        if (sender is not FrameworkElement element ||
            DataGridRow.GetRowContainingElement(element) is not { } row)
            return;

        StringGroupEditorPopUp.PlacementTarget =  
            MainDataGrid.GetCell(row.GetIndex(), 8);

        StringGroupEditorPopUp.IsOpen = true;
    }

}
