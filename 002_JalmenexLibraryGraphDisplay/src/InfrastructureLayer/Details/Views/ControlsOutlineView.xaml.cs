using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;

/// <summary>
/// Логика взаимодействия для ControlsOutlineView.xaml
/// </summary>
public partial class ControlsOutlineView : UserControl
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public ControlsOutlineView()
    {
        InitializeComponent();
    }
}
