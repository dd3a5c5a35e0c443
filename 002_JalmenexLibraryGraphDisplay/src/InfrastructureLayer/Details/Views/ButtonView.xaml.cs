#nullable enable

using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;

/// <summary>
/// Логика взаимодействия для ButtonView.xaml
/// </summary>
public partial class ButtonView : UserControl
{
    /// <summary>
    /// Конструктор 
    /// </summary>
    public ButtonView()
    {
        InitializeComponent();
    }

}
