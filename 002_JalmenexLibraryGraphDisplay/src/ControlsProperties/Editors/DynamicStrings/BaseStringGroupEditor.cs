/*
 * A drop-down property-grid editor that lets the user edit a StringGroup in a WPF view hosted
 * inside the Windows Forms grid. EditValue captures the decorator being edited from the grid
 * context, builds the view model, presenter and view, and shows them as a drop-down. It then
 * writes the resulting group back through the property descriptor while a domain-event handler for
 * the host project is registered. Subclasses supply the variable type, range validator, row limit
 * and column headers, and may read the decorator through PropertyGridViewModelDecorator once
 * EditValue has set it.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.EventHandlers;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Design;
using System.Windows.Forms.Integration;
using DomainEvents = Jalmenex.General.DomainEvents;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

public abstract class BaseStringGroupEditor : UITypeEditor, IStringGroupEditor
{
    /// <summary>
    /// Set on every EditValue call before any abstract member runs, so the subclass overrides can
    /// read decorator properties while the editor is being built.
    /// </summary>
    private UserScreenPropertyGridViewModelDecorator _propertyGridViewModelDecorator;

    /// <summary>
    /// Throws until EditValue has run at least once, so subclass overrides must not be called from
    /// outside the EditValue flow.
    /// </summary>
    protected UserScreenPropertyGridViewModelDecorator PropertyGridViewModelDecorator =>
        _propertyGridViewModelDecorator ?? throw new InvalidOperationException();

    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
    {
        return UITypeEditorEditStyle.DropDown;
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
    {
        var editorService = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
        var host = new ElementHost() {Height = 250, Width = 250};
        var rowsValue = value as StringGroup;

        // This must come before CreateAndShowEditor, because the subclass overrides and the dialog
        // service lookup read the decorator through the guarded property.
        _propertyGridViewModelDecorator =
            context.Instance as UserScreenPropertyGridViewModelDecorator ?? throw new InvalidOperationException();

        var stringGroupChangedEventHandler = new ElementPropertyChangedEventHandler(_propertyGridViewModelDecorator.HostProject);

        StringGroup updatedRowsValue;
        // DropDownControl blocks until the drop-down closes, so the returned group already holds
        // the user's final edits.
        updatedRowsValue = CreateAndShowEditor(host, editorService, rowsValue?.StringGroupItems);
        // The ElementPropertyChangedEvent handler tied to the host project is registered only
        // around SetValue, so property-change events raised by this write reach it and the
        // registration ends when the block exits.
        using (DomainEvents.RegisterHandler<ElementPropertyChangedEvent>(
                   ev => stringGroupChangedEventHandler.Handle(ev)))
        {
            context.PropertyDescriptor
                // ReSharper disable once AssignNullToNotNullAttribute
                .SetValue(context.Instance, updatedRowsValue);
        }

        return updatedRowsValue;
    }


    /// <summary>
    /// Builds the whole MVVM stack for one editing session and returns the rows reduced by
    /// StringsWithUniqueVariable. ToList materialises that lazy sequence once, after the drop-down
    /// has closed.
    /// </summary>
    private StringGroup CreateAndShowEditor(ElementHost host, IWindowsFormsEditorService editorService, IEnumerable<StringGroupItem> strings)
    {
        var variableType = GetVariableType();
        var rangeValidator = CreateValidator();
        var dialogMessageService = PropertyGridViewModelDecorator.GetDependency<IDialogMessageService>();
        var editorViewModel = new StringGroupEditorViewModel(strings, variableType, rangeValidator, GetValueHeader(), GetNameHeader());
        var presenter = CreateStringGroupEditorPresenter(editorViewModel, rangeValidator, dialogMessageService);
        var userControl = new StringGroupEditorView() {DataContext = presenter};
        host.Child = userControl;
        editorService.DropDownControl(host);
        return new StringGroup() {StringGroupItems = editorViewModel.StringsWithUniqueVariable.ToList()};
    }

    protected abstract VariableType GetVariableType();

    protected abstract IBindedVariableRangeValueValidator CreateValidator();

    protected abstract int GetMaxCapacity();

    protected abstract string GetValueHeader();
    
    protected abstract string GetNameHeader();

    /// <summary>
    /// The row limit comes from GetMaxCapacity, so each subclass's capacity is enforced by the
    /// presenter's add command.
    /// </summary>
    public StringGroupEditorPresenter CreateStringGroupEditorPresenter(StringGroupEditorViewModel editorViewModel,
        IBindedVariableRangeValueValidator validator, IDialogMessageService dialogMessageService)
    {
        return new StringGroupEditorPresenter(editorViewModel, dialogMessageService, GetMaxCapacity(), validator);
    }
}
