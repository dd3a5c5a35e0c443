/*
 * Property-grid drop-down editor for a ColorGroup. It sizes a WPF host to the screen DPI, shows a
 * color-group editor view inside it, then rebuilds a ColorGroup from the rows the user left. The
 * new group is written back through the property descriptor while a handler for
 * element-property-changed domain events is registered against the host project, and the same
 * group is returned to the grid. EditValue must set the decorator field before CreateAndShowEditor
 * runs, because that method reads it through PropertyGridViewModelDecorator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms.Design;
using System.Windows.Forms.Integration;
using Jalmenex.General;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.EventHandlers;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Editor;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicColors;

public sealed class DynamicColorGroupEditor : System.Drawing.Design.UITypeEditor
{
    /// <summary>
    /// Set on each EditValue call from the grid's selected object and read only through the
    /// property below, which throws if no edit has started.
    /// </summary>
    private UserScreenPropertyGridViewModelDecorator? _propertyGridViewModelDecorator;

    private UserScreenPropertyGridViewModelDecorator PropertyGridViewModelDecorator => _propertyGridViewModelDecorator ?? throw new InvalidOperationException();

    public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context) => System.Drawing.Design.UITypeEditorEditStyle.DropDown;

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService))!;

        var host = CreateEditorHost();

        var colorGroup = value as ColorGroup;

        // Must come before CreateAndShowEditor, which resolves the visualization root through this
        // decorator. A selected object of any other type aborts the edit.
        _propertyGridViewModelDecorator = context.Instance as UserScreenPropertyGridViewModelDecorator ?? throw new InvalidOperationException();
        var eventHandler = new ElementPropertyChangedEventHandler(_propertyGridViewModelDecorator.HostProject!);
        var colorEditor = CreateAndShowEditor(host, editorService, colorGroup?.DynamicColors);

        // The registration is disposed right after SetValue, so the handler only sees events
        // raised while the new value is being stored.
        using (DomainEvents.RegisterHandler<ElementPropertyChangedEvent>(eventHandler.Handle))
        {
            context.PropertyDescriptor!.SetValue(context.Instance, colorEditor);
        }

        return colorEditor;
    }

    private static ElementHost CreateEditorHost()
    {
        // Takes the DPI of the first open form, or 96 when none is open. At 144 DPI the host
        // becomes 250 * 144 / 96 = 375 pixels square.
        var dpi = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().FirstOrDefault()?.DeviceDpi ?? 96;

        return new ElementHost
        {
            Width = (int)(250 * dpi / 96.0),
            Height = (int)(250 * dpi / 96.0)
        };
    }

    private ColorGroup? CreateAndShowEditor(ElementHost host, IWindowsFormsEditorService editorService, IEnumerable<DynamicColor>? colors)
    {
        var visualizationRoot = this.PropertyGridViewModelDecorator.GetDependency<IVisualizationRoot>();
        var colorGroupEditorViewModel = new ColorGroupEditorViewModel(colors, Resources.DynamicStringValueHeader, Resources.Color);
        var presenter = new ColorGroupEditorPresenter(colorGroupEditorViewModel, visualizationRoot);

        host.Child = new ColorGroupEditorView
        {
            DataContext = presenter
        };
        // DropDownControl returns only when the drop-down closes, so the rows read below are the
        // ones the user left.
        editorService.DropDownControl(host);

        // Each row becomes a DynamicColor built from its color and last valid value. An empty row
        // list yields an empty group rather than null, even when the incoming value was null.
        var changedColors = colorGroupEditorViewModel.Colors.Select(row => new DynamicColor(row.Color, row.LastValidValue));

        return new ColorGroup(changedColors);
    }
}
