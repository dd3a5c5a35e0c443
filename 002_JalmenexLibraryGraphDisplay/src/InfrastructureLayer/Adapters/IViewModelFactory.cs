using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

/// <summary>
/// Creates the editor view model of a control on a screen.
/// </summary>
public interface IViewModelFactory
{
    VisualControlViewModel CreateViewModel(VisualControlModel model, BaseScreenEditorModel editorModel, IVisualizationRoot visualizationRoot);
}
