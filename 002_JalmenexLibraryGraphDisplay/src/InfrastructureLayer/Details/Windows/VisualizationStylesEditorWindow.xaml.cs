namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;

/// <summary>
/// Окно редактора стилей визуализации (его DataContext - VisualizationStylesEditorPresenter).
/// </summary>
public partial class VisualizationStylesEditorWindow
{
    public VisualizationStylesEditorWindow()
    {
        InitializeComponent();
    }
}
