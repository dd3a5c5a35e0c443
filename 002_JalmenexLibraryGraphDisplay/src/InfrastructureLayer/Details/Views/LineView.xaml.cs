using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;

/// <summary>
/// Логика взаимодействия для LineView.xaml
/// </summary>
public partial class LineView : UserControl
{
    /// <summary>
    /// Конструктор 
    /// </summary>
    public LineView()
    {
        InitializeComponent();
    }

}
