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
        // Column 8 holds the string group cell the popup is anchored to.
        StringGroupEditorPopUp.PlacementTarget =  
            MainDataGrid.GetCell(MainDataGrid.SelectedIndex, 8);

        StringGroupEditorPopUp.IsOpen = true;
    }

}
