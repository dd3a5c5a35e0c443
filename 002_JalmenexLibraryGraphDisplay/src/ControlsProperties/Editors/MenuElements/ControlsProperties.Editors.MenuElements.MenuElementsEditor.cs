/*
 * Provides a modal property-grid editor for a menu control's elements. EditValue resolves the
 * variable selector, visualization root, transitions repository and dialog service from the
 * decorated instance. EditMenuElements exposes the same routine to callers that already hold
 * these. The routine finds the screen containing the control, offers every other user screen as a
 * target, and shows the editor dialog. On confirmation it rebuilds each element with a new screen
 * transition, swaps the old element transitions for the new ones in the repository, and returns a
 * new collection; a cancel returns the original one and leaves the repository alone.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.DeviceActions;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.MenuElements;

internal class MenuElementsEditor : UITypeEditor, IMenuElementsCollectionEditor
{
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
        return UITypeEditorEditStyle.Modal;
    }

    [return: NotNullIfNotNull("value")]
    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider provider, [NotNullIfNotNull("value")] object? value)
    {
        // A null value, or a value of another type, throws ArgumentNullException.
        MenuElementsCollection? menuCollection = value as MenuElementsCollection ?? throw new ArgumentNullException(nameof(value));
        // The instance must be both the decorator and an IControl, or one of the casts throws.
        var instance = (UserScreenPropertyGridViewModelDecorator)context.Instance;
        var variableSelector = instance.GetDependency<IVariableSelector>();
        var visualizationRoot = instance.GetDependency<IVisualizationRoot>();
        var transitionsRepository = instance.GetDependency<ITransitionsRepository>();
        var dialogMessageService = instance.GetDependency<IDialogMessageService>();

        return EditMenuElementsCollection((IControl)context.Instance, variableSelector, visualizationRoot, transitionsRepository, dialogMessageService, menuCollection);
    }

    public MenuElementsCollection EditMenuElements(IControl control, IVariableSelector variableSelector, IVisualizationRoot visualizationRoot, ITransitionsRepository transitionsRepository, IDialogMessageService dialogMessageService, MenuElementsCollection elements)
    {
        return EditMenuElementsCollection(control, variableSelector, visualizationRoot, transitionsRepository, dialogMessageService, elements);
    }

    private static MenuElementsCollection? EditMenuElementsCollection(IControl control, IVariableSelector variableSelector, IVisualizationRoot visualizationRoot, ITransitionsRepository transitionsRepository, IDialogMessageService dialogMessageService, MenuElementsCollection elements)
    {
        var controlName = control.GetProperty("Name") ?? throw new ArgumentNullException(nameof(control));
        // If the control belongs to no screen, this throws before the window opens.
        var currentScreen = visualizationRoot.GetScreenWithControl(control.Id) ?? throw new ArgumentNullException(nameof(control));
        // The current screen is excluded, so no element can point at the screen it sits on.
        var screens = visualizationRoot.UserScreenNodes.Where(n => n.Id != currentScreen.Id);
        var editorViewModel = new MenuElementsEditorViewModel(elements.Elements, screens, variableSelector, dialogMessageService, (string)(controlName.Value!));
        var editorWindow = new MenuElementsEditorWindow
        {
            DataContext = editorViewModel
        };

        bool? result = editorWindow.ShowDialog();
        if (result != true)
        {
            return elements;
        }

        // ToList fixes the element instances once. Select builds new transition objects on every
        // enumeration, and this way the same transitions are added to the repository and stored in
        // the returned collection.
        var updatedElements = editorViewModel.Elements.Select(item => new MenuControlElement(item.Text, GetTransition(item.ScreenIndex), item.Variable)).ToList();
        // Runs only after a confirmed dialog, so a cancel leaves the repository untouched.
        UpdateTransitions();

        return new MenuElementsCollection(updatedElements.ToArray());

        DeviceActionWithScreenTransition? GetTransition(int screenIndex)
        {
            // ScreenIndex is an index into ValidTransitions; an entry whose Screen is null gives
            // an element with no transition.
            var transition = editorViewModel.ValidTransitions[screenIndex];
            if (transition.Screen == null)
            {
                return null;
            }

            // The transition is built from the chosen screen's id, then the current screen's id.
            return new DeviceActionWithScreenTransition(transition.Screen.Id, currentScreen.Id, visualizationRoot);
        }

        void UpdateTransitions()
        {
            // All transitions of the original elements are removed before the new ones are added.
            // Because new objects are built on each confirm, even an unchanged menu has its
            // transitions replaced; OfType also drops the null entries.
            var toRemove = elements.Elements.Select(item => item.Transition).Where(item => item != null).OfType<ITransition>();
            transitionsRepository.Remove(toRemove);

            var toAdd = updatedElements.Select(item => item.Transition).Where(item => item != null).OfType<ITransition>();
            transitionsRepository.Add(toAdd);
        }
    }
}
