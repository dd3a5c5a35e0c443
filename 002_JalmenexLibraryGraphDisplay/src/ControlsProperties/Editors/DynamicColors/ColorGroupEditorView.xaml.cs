namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicColors;

/// <summary>
/// The drop-down grid of a colour group: one row per bound value and its colour.
/// </summary>
public partial class ColorGroupEditorView
{
    public ColorGroupEditorView()
    {
        InitializeComponent();
    }
}
