/*
 * Builds a string group editor presenter from its view model, a validator for bound variable range
 * values, and a dialog message service.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

public interface IStringGroupEditor
{
    StringGroupEditorPresenter CreateStringGroupEditorPresenter(StringGroupEditorViewModel editorViewModel,
        IBindedVariableRangeValueValidator validator,
        IDialogMessageService dialogMessageService);
}
