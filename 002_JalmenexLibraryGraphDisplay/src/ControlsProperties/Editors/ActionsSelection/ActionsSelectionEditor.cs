/*
 * Property grid editor that opens a modal dialog for a control's event actions and, when it is
 * accepted, returns the new ActionGroup and keeps the transitions repository in step. Services
 * come from the default SimpleIoc container, so they must be registered before editing.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ActionsSelection;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ActionsSelection
{
    public class ActionsSelectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var visualRoot = SimpleIoc.Default.GetInstance<IVisualizationRoot>();
            var variableSelector = SimpleIoc.Default.GetInstance<IVariableSelector>();
            // Expects the edited instance to be an IControl; a control found on no screen stops
            // the edit with ArgumentNullException.
            var currentScreen = visualRoot.GetScreenWithControl(((IControl)context.Instance).Id);
            if (currentScreen == null)
            {
                throw new ArgumentNullException("currentScreen");
            }
            // The current screen is left out of the targets, so an event cannot switch to its own
            // screen.
            var screens = visualRoot.ScreenNodes.Where(n => n.Id != currentScreen.Id);
            var viewModel = new ActionSelectionEditorViewModel(context.PropertyDescriptor.DisplayName, screens, currentScreen, variableSelector,
                value as ActionGroup);
            var view = new ActionSelectionEditorView { DataContext = viewModel };

            var result = view.ShowDialog();
            var repository = SimpleIoc.Default.GetInstance<ITransitionsRepository>();
            if (result.HasValue && result.Value)
            {
                var actions = viewModel.ActionGroup;
                // New transitions are added before the old group's are removed; a cancelled or
                // closed dialog leaves both the repository and the value untouched.
                repository.Add(actions.ActionsList.OfType<ITransition>());
                var oldActions = value as ActionGroup;
                if (oldActions != null)
                {
                    repository.Remove(oldActions.Actions.OfType<ITransition>());
                }
                return actions;
            }
            return value;
        }
    }
}
