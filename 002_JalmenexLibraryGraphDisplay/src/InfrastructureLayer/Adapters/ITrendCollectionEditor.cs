/*
 * Edits a control's trends with a variable selector, visualization root and dialog service, and
 * returns a TrendCollection; parameter types use full namespaces since only DomainLayer is
 * imported.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

internal interface ITrendCollectionEditor
{
    TrendCollection EditTrends(Jalmenex.GraphicInterfaces.IControl control,
        Jalmenex.GraphicInterfaces.IVariableSelector variableSelector,
        Jalmenex.GraphicInterfaces.IVisualizationRoot visualizationRoot,
        Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces.IDialogMessageService dialogMessageService,
        TrendCollection trendCollection);
}
