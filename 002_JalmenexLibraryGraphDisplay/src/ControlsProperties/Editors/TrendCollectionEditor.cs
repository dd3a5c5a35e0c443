/*
 * Modal editor for a control's trend collection. The property grid reaches it through EditValue,
 * and other code through EditTrends. Both paths end in EditTrendCollection, which opens a
 * TrendCollectionEditorWindow over a view model built from the current trends. It returns either
 * the original collection or a new one rebuilt from the edited rows.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;

using ApplicationLayer.Interfaces;
using Converters;
using ColorsConverter = global::Jalmenex.LibraryGraphDisplay.Converters.ColorsConverter;
using DomainLayer;
using DomainLayer.Enums;
using GraphicInterfaces;
using InfrastructureLayer.Adapters;
using InfrastructureLayer.Adapters.ViewModels.Editor;
using InfrastructureLayer.Details.Windows;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using ViewModels;

class TrendCollectionEditor : UITypeEditor, ITrendCollectionEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        // ReSharper disable once HeapView.BoxingAllocation
        return UITypeEditorEditStyle.Modal;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        // Any value that is not a TrendCollection, null included, throws ArgumentNullException.
        if (value is not TrendCollection trendCollection)
        {
            throw new ArgumentNullException(nameof(value));
        }

        // The grid instance must be both the screen decorator that supplies dependencies and the
        // IControl being edited.
        var propertyGridDecorator = (UserScreenPropertyGridViewModelDecorator)context.Instance;
        var variableSelector = propertyGridDecorator.GetDependency<IVariableSelector>();
        var visualizationRoot = propertyGridDecorator.GetDependency<IVisualizationRoot>();
        var dialogMessageService = propertyGridDecorator.GetDependency<IDialogMessageService>();

        return EditTrendCollection((IControl)context.Instance, variableSelector, visualizationRoot,
            dialogMessageService, trendCollection);
    }

    public TrendCollection EditTrends(IControl control, IVariableSelector variableSelector,
        IVisualizationRoot visualizationRoot, IDialogMessageService dialogMessageService, TrendCollection trendCollection)
    {
        return EditTrendCollection(control, variableSelector, visualizationRoot, dialogMessageService, trendCollection);
    }

    private static TrendCollection EditTrendCollection(IControl control, IVariableSelector variableSelector,
        IVisualizationRoot visualizationRoot, IDialogMessageService dialogMessageService, TrendCollection trendCollection)
    {
        // A control without a Name property throws; the property's value is passed to the view
        // model as a string.
        var controlName = control.GetProperty("Name") ?? throw new ArgumentNullException(nameof(control));
        // Thickness values in enum declaration order; each row's LineThicknessIndex indexes this
        // list, so index 1 picks the second declared value.
        var validLineThickness = Enum.GetValues(typeof(TrendThickness)).Cast<TrendThickness>().ToList();

        var trendCollectionEditorViewModel = new TrendCollectionEditorViewModel(trendCollection.Trends, variableSelector,
            validLineThickness, visualizationRoot, dialogMessageService, (string)controlName.Value);

        var trendCollectionEditorWindow = new TrendCollectionEditorWindow { DataContext = trendCollectionEditorViewModel };
        var result = trendCollectionEditorWindow.ShowDialog();

        // ShowDialog returns a nullable bool, so a false or null result hands back the untouched
        // collection. On true, each row becomes a Trend with its color converted to a long.
        return result != true
            ? trendCollection
            : new TrendCollection(trendCollectionEditorViewModel.Trends.Select(item => 
                new Trend(item.Variable, ColorsConverter.ToLong(item.LineColor), validLineThickness[item.LineThicknessIndex], 
                item.VisibilityVariable)).ToArray());
    }
}
