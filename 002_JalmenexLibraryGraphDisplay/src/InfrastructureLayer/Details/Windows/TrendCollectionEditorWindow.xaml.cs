/*
 * Code-behind for a dialog whose OK handler sets DialogResult to true and closes it, so a
 * ShowDialog caller receives true through that button.
 */
#nullable enable

using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;

/// <summary>
/// Логика взаимодействия для TrendCollectionEditorWindow.xaml
/// </summary>
public partial class TrendCollectionEditorWindow
{
    /// <summary>
    /// Конструктор 
    /// </summary>
    public TrendCollectionEditorWindow()
    {
        InitializeComponent();
    }

    private void OnOkClick(object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }

}
