/*
 * Builds property-grid view models for controls, using the slot-specific type for slot models.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.UndoRedo;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties;

internal static class PropertyGridViewModelFactory
{
    /// <summary>
    /// Undo is not optional here: the slot view model always passes true for it to its base.
    /// </summary>
    public static ViewModelForPropertyGrid CreateViewModelForSlotElement(
        SlotControlModel model,
        IHostProject host,
        ScreenHistoryManager screenHistoryManager,
        IHostVariableManager variableManager) =>
        new SlotViewModelForPropertyGrid(model, host, screenHistoryManager, variableManager);

    /// <summary>
    /// Passes null where the slot view model passes its list of property names, and forwards
    /// canUndo, which defaults to true.
    /// </summary>
    public static ViewModelForPropertyGrid CreateViewModel(
        IControl model, 
        IHostProject host,
        ScreenHistoryManager screenHistoryManager,
        IHostVariableManager variableManager,
        bool canUndo = true) =>
        new ViewModelForPropertyGrid(model, host, screenHistoryManager, variableManager, null, canUndo);
}
