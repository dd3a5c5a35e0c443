/*
 * Creates the editor view model for a slot screen. It checks that the given graphic screen is a
 * SlotEditorModel, then passes it with the editing services to a new SlotEditorViewModel.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Factories;

internal class SlotEditorViewModelFactory : IEditorViewModelFactory
{
    public IVisualEditorViewModel CreateViewModel(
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
        IVisualizationRoot visualizationRoot)
    {
        // The as-cast gives null both for other screen types and for a null model. The ?? turns
        // either case into an ArgumentException, so a null model is reported as ArgumentException
        // rather than ArgumentNullException.
        var slot = (model as SlotEditorModel) ?? throw new ArgumentException($"Model is not supported");
        // visualizationRoot is passed before dialogMessageService, which is the reverse of their
        // order in this method's parameters. Edits to this call must follow the
        // SlotEditorViewModel constructor, not this signature.
        return new SlotEditorViewModel(slot, dropAdapter, host, hostProject, serializer, clipboardTool, variableSelector, transitionsRepository, hostVariableManager, visualizationRoot, dialogMessageService);
    }
}
