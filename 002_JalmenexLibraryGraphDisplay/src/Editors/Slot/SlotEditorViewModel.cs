using System.Windows.Controls;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.Editors.Slot;

/// <summary>
/// Editor of a slot display's screen, shown on the same canvas view as the graphic screens.
/// </summary>
internal sealed class SlotEditorViewModel : VisualEditorViewModel
{
    private readonly SlotEditorModel _model;

    public SlotEditorViewModel(SlotEditorModel model, IDropAdapter dropAdapter, IHost host, IHostProject hostProject,
        IPersistencyModelSerializer serializer, IClipboardTool clipboardTool, IVariableSelector variableSelector,
        ITransitionsRepository transitionsRepository, IHostVariableManager hostVariableManager,
        IVisualizationRoot visualizationRoot, IDialogMessageService dialogMessageService)
        : base(host, model.Id, hostProject, model)
    {
        _model = model;
    }

    /// <summary>
    /// Each read creates a new view whose DataContext is this view model.
    /// </summary>
    public override ContentControl View => new VisualEditorView { DataContext = this };
}
