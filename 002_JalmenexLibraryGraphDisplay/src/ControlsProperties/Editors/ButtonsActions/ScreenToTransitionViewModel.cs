using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;

/// <summary>
/// A screen that an action can go to; without a screen it stands for no transition.
/// </summary>
public class ScreenToTransitionViewModel
{
    public ScreenToTransitionViewModel(IScreenTreeNodeModel screen)
    {
        Screen = screen;
    }

    public IScreenTreeNodeModel Screen { get; }

    public string Name => Screen?.Title ?? string.Empty;
}
