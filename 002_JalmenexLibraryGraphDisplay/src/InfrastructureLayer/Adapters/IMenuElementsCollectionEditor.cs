/*
 * Edits a control's menu elements, given the variable selector, visualization root, transitions
 * repository and dialog service it needs, and returns a MenuElementsCollection that callers take
 * as the edited result.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

internal interface IMenuElementsCollectionEditor
{
    MenuElementsCollection EditMenuElements(IControl control, IVariableSelector variableSelector,
        IVisualizationRoot visualizationRoot, ITransitionsRepository transitionsRepository,
        IDialogMessageService dialogMessageService, MenuElementsCollection elements);
}
