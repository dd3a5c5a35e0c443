using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;

/// <summary>
/// Логика взаимодействия для ImageView.xaml
/// </summary>
public partial class ImageView : UserControl
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public ImageView()
    {
        InitializeComponent();
    }

}
