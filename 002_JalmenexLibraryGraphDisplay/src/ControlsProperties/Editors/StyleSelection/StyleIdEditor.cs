/*
 * Drop-down property-grid editor for a user group's style. EditValue requires a group node and
 * takes the style repository, style-application service and host project from the node decorator.
 * It then shows a StyleSelectionViewModel in a DPI-scaled WPF host and returns the group's style
 * id as it stands when the drop-down closes.
 */
namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.StyleSelection;

using ApplicationLayer.Interfaces;
using ControlsProperties.Editors.StyleSelection.ViewModels;
using ControlsProperties.Editors.StyleSelection.Views;
using DomainLayer.Styles;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using Tree.Models;

public class StyleIdEditor : UITypeEditor
{
    /// <summary>
    /// Host size in 96-DPI units, scaled in CreateEditorHost.
    /// </summary>
    private const int EditorElementHostHeight = 95;
    private const int EditorElementHostWidth = 300;

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        // ReSharper disable once HeapView.BoxingAllocation
        return UITypeEditorEditStyle.DropDown;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        // A missing editor service, another kind of grid instance or a non-group node throws
        // InvalidOperationException.
        if (provider.GetService(typeof(IWindowsFormsEditorService)) is not IWindowsFormsEditorService editorService ||
            context?.Instance is not TreeNodePropertyGridDecorator treeNodeDecorator ||
            treeNodeDecorator.TreeNode is not UserGroupNode group)
        {
            throw new InvalidOperationException();
        }

        var styleRepository = treeNodeDecorator.GetDependency<IStyleRepository>();
        var groupStyleApplicationService = treeNodeDecorator.GetDependency<IGroupStyleApplicationService>();
        var host = treeNodeDecorator.GetDependency<IHostProject>();

        var viewModel = new StyleSelectionViewModel(group, styleRepository, groupStyleApplicationService, host);

        var editorHost = CreateEditorHost(viewModel);
        // Set before DropDownControl, which blocks until the drop-down closes, so the view model's
        // apply commands can close it.
        viewModel.CloseDropDown = editorService.CloseDropDown;
        editorService.DropDownControl(editorHost);

        return group.StyleId;
    }

    private static System.Windows.Forms.Integration.ElementHost CreateEditorHost(object dataContext)
    {
        // Falls back to 96 DPI when no form is open; at 144 DPI the host is 450 by 142 pixels,
        // because the cast truncates 142.5.
        var deviceDpi = System.Windows.Forms.Application.OpenForms.OfType<System.Windows.Forms.Form>().FirstOrDefault()?.DeviceDpi ?? 96;

        return new System.Windows.Forms.Integration.ElementHost
        {
            Width = (int)(EditorElementHostWidth * deviceDpi / 96d),
            Height = (int)(EditorElementHostHeight * deviceDpi / 96d),
            Child = new StyleSelectionEditorControl { DataContext = dataContext }
        };
    }
}
