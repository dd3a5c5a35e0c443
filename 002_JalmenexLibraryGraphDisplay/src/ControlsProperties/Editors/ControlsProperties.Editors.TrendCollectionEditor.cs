/*
 * Provides a modal property-grid editor for a control's trend collection. EditValue pulls the
 * variable selector, visualization root and dialog service from the decorated property-grid
 * instance and passes them, with the control, to a shared static routine. EditTrends offers the
 * same routine to callers that already hold these dependencies. The routine builds a view model
 * from the current trends and shows it in a dialog window. On confirmation it builds a new
 * collection from the edited rows; on any other result the original collection is returned
 * unchanged.
 */
using System.Drawing.Design;

using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;
using Jalmenex.LibraryGraphDisplay.Converters;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;

internal class TrendCollectionEditor : UITypeEditor, ITrendCollectionEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
        // Modal makes the property grid show an ellipsis button that calls EditValue.
        return UITypeEditorEditStyle.Modal;
    }

    [return: NotNullIfNotNull("value")]
    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider provider, [NotNullIfNotNull("value")] object? value)
    {
        // A null value, or a value of another type, throws ArgumentNullException before any
        // dependency is resolved.
        TrendCollection? trendCollection = value as TrendCollection ?? throw new ArgumentNullException(nameof(value));
        // The selected object must be a UserScreenPropertyGridViewModelDecorator, because the
        // dependencies come from it. It must also be an IControl for the cast below; otherwise a
        // cast throws InvalidCastException.
        var instance = (UserScreenPropertyGridViewModelDecorator)context.Instance;
        var variableSelector = instance.GetDependency<IVariableSelector>();
        var visualizationRoot = instance.GetDependency<IVisualizationRoot>();
        var dialogMessageService = instance.GetDependency<IDialogMessageService>();

        return EditTrendCollection((IControl)context.Instance, variableSelector, visualizationRoot, dialogMessageService, trendCollection);
    }

    public TrendCollection EditTrends(IControl control, IVariableSelector variableSelector, IVisualizationRoot visualizationRoot, IDialogMessageService dialogMessageService, TrendCollection trendCollection)
    {
        return EditTrendCollection(control, variableSelector, visualizationRoot, dialogMessageService, trendCollection);
    }

    private static TrendCollection? EditTrendCollection(IControl control, IVariableSelector variableSelector, IVisualizationRoot visualizationRoot, IDialogMessageService dialogMessageService, TrendCollection trendCollection)
    {
        // If the control has no Name property, this throws before the window opens; the name's
        // value is passed to the view model as a string.
        var controlName = control.GetProperty("Name") ?? throw new ArgumentNullException(nameof(control));
        // One list of thickness values is shared. The view model gets it for display, and each
        // row's LineThicknessIndex is mapped back through the same list, so index 0 always means
        // the first value Enum.GetValues returned.
        var validLineThickness = Enum.GetValues(typeof(TrendThickness)).Cast<TrendThickness>().ToList();
        var editorViewModel = new TrendCollectionEditorViewModel(trendCollection.Trends, variableSelector, validLineThickness, visualizationRoot, dialogMessageService, (string)controlName.Value!);
        var editorWindow = new TrendCollectionEditorWindow
        {
            DataContext = editorViewModel
        };

        bool? result = editorWindow.ShowDialog();
        // ShowDialog blocks until the window closes; both false and null count as a cancel.
        if (result != true)
        {
            return trendCollection;
        }

        // Each row becomes a new Trend with its colour converted by ToLong, and the result is a
        // new collection, so the caller must store the returned object for the edit to take
        // effect.
        return new TrendCollection(editorViewModel.Trends.Select(item => new Trend(item.Variable, item.LineColor.ToLong(), validLineThickness[item.LineThicknessIndex], item.VisibilityVariable)).ToArray());
    }
}
