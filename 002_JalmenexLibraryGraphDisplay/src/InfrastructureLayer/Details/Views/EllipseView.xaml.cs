using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;

/// <summary>
/// Логика взаимодействия для EllipseView.xaml
/// </summary>
public partial class EllipseView : UserControl
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public EllipseView()
    {
        InitializeComponent();
    }

}
