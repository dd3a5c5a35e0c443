/*
 * Builds the view models shown in the property grid for controls: slot elements get the slot
 * variant, which hides some slot properties, and any other control gets the plain variant.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.UndoRedo;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    internal static class PropertyGridViewModelFactory
    {
        /// <summary>
        /// Creates the view model for slot element.
        /// </summary>
        public static ViewModelForPropertyGrid CreateViewModelForSlotElement(SlotControlModel model, IHostProject host,
            ScreenHistoryManager screenHistoryManager, IHostVariableManager variableManager)
        {
            return new SlotViewModelForPropertyGrid(model, host, screenHistoryManager, variableManager);
        }

        /// <summary>
        /// Creates the view model.
        /// </summary>
        public static ViewModelForPropertyGrid CreateViewModel(IControl model, IHostProject host, ScreenHistoryManager screenHistoryManager, IHostVariableManager variableManager,
            bool canUndo = true)
        {
            // Passes null where the slot variant passes its names to hide, so no property is
            // hidden; canUndo defaults to true.
            return new ViewModelForPropertyGrid(model, host, screenHistoryManager, variableManager, null, canUndo);
        }
    }
}
