/*
 * A property-grid view model for slot controls that adds no behavior of its own; it only fixes two
 * constructor arguments of ViewModelForPropertyGrid.
 */
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.UndoRedo;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;

internal class SlotViewModelForPropertyGrid : ViewModelForPropertyGrid
{
    /// <summary>
    /// Static and shared by every instance; it goes into the base's property-names argument, where
    /// ordinary controls get null.
    /// </summary>
    private static readonly string[] PropertiesToHide = { "SlotId", "IntFormatType" };

    public SlotViewModelForPropertyGrid(
        IControl decoratedControl,
        IHostProject host,
        ScreenHistoryManager screenHistoryManager,
        IHostVariableManager variableManager)
        : base(
            decoratedControl,
            host,
            screenHistoryManager,
            variableManager,
            PropertiesToHide,
            true)
    { }
}
