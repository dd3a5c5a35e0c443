/*
 * Declares one factory method that builds an editor view model for a screen model. The factory
 * needs all the collaborators the editor works with.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor.Speedometer;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces
{
    internal interface IEditorViewModelFactory
    {
        /// <summary>
        /// Takes twelve parameters. The facade's CreateScreenEditorViewModel takes seven of them.
        /// The host project, theme manager, variable selector, transitions repository and dialog
        /// message service are not among the facade method's parameters, so any change to this list
        /// must be matched where the factory is called.
        /// </summary>
        IVisualEditorViewModel CreateViewModel(
            IGraphicScreen model,
            IDropAdapter dropAdapter,
            IHost host,
            IHostProject hostProject,
            IPersistencyModelSerializer serializer,
            IClipboardTool clipboardTool,
            IReadOnlyThemeManager themeManager,
            IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository,
            IHostVariableManager hostVariableManager,
            IDialogMessageService dialogMessageService,
            IVisualizationRoot visualizationRoot);
    }
}
