/*
 * Property grid view model for slot controls that hides the SlotId and IntFormatType properties
 * and always allows undo, passing true where the factory's plain variant passes its canUndo flag.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.UndoRedo;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    internal class SlotViewModelForPropertyGrid : ViewModelForPropertyGrid
    {
        private static readonly string[] PropertiesToHide = new[]
        {
            nameof(SlotControlModel.SlotId),
            "IntFormatType"
        };

        public SlotViewModelForPropertyGrid(IControl decoratedControl, IHostProject host, ScreenHistoryManager screenHistoryManager,
            IHostVariableManager variableManager) : base(decoratedControl, host, screenHistoryManager, variableManager, PropertiesToHide, true)
        {
        }
    }
}
