/*
 * Provides a modal property-grid editor for a screen's transitions. EditValue pulls the needed
 * services from the edited node and hands them to EditTransitions, which shows
 * TransitionsEditorView over a TransitionsEditorViewModel built for that screen. On OK, all
 * variable transitions stored for the screen are replaced by the dialog's rows, with a removed
 * message sent for each old one and an added message for each new one. On any other result, stored
 * transitions whose variable no longer resolves are dropped. EditValue itself returns an empty
 * sequence; the transitions live in the repository.
 */
using System.ComponentModel;
using System.Drawing.Design;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor
{
    internal class TransitionsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext? context, IServiceProvider? provider, object? value)
        {
            // The context instance must be a UserScreenNode or the cast throws; the same instance
            // is read again as IScreenTreeNodeModel for EditTransitions.
            var screen = (UserScreenNode)context!.Instance!;
            var visualizationRoot = screen.VisualizationRoot;
            var variableDescriptorSelector = screen.VariableSelector;
            var transitionsRepository = screen.TransitionsRepository;
            var hostVariableManager = screen.HostVariableManager;
            var messenger = screen.Messenger;

            var editedScreen = (IScreenTreeNodeModel)context.Instance!;

            EditTransitions(variableDescriptorSelector, transitionsRepository, visualizationRoot, editedScreen, hostVariableManager, messenger);
            return Enumerable.Empty<ITransition>();
        }

        internal static void EditTransitions(IVariableSelector variableDescriptorSelector,
            ITransitionsRepository transitionsRepository,
            IVisualizationRoot visualizationRoot,
            IScreenTreeNodeModel screen,
            IHostVariableManager hostVariableManager,
            IMessenger messenger)
        {
            // The edited screen is excluded, so a screen cannot pick itself as a target. The query
            // is lazy and runs when the view model copies it into its collection.
            var screens = (from n in visualizationRoot.UserScreenNodes where n != screen select n.FullName);
            var tvm = new TransitionsEditorViewModel(screen.Title, screen.Id, screens!, variableDescriptorSelector, transitionsRepository, visualizationRoot);
            var view = new TransitionsEditorView { DataContext = tvm };
            // The view's OK handler sets DialogResult to true. Closing the window any other way
            // gives false or null and leads to the cleanup path below.
            var res = view.ShowDialog();
            if (res == true)
            {
                UpdateTransitions(visualizationRoot, transitionsRepository, screen, tvm, messenger);
                return;
            }
            // 1. Check if the transition variable does not exists but still exist in the storage. This situation can occur after removing some store serrios.
            CheckTransitionsState(screen, transitionsRepository, hostVariableManager);
        }

        private static void CheckTransitionsState(IScreenTreeNodeModel screen, ITransitionsRepository transitionsRepository, IHostVariableManager hostVariableManager)
        {
            var transitionsToRemove = new List<ITransitionByVariable>();
            // Any transition whose variable id makes GetVariable throw InvalidOperationException
            // is collected. Removal happens after the loop, so the repository is not changed while
            // its sequence is being enumerated.
            foreach (var transition in transitionsRepository.GetTransitionsForScreen(screen.ScreenModel).OfType<ITransitionByVariable>())
            {
                try
                {
                    hostVariableManager.GetVariable(transition.Variable.Id);
                }
                catch (InvalidOperationException)
                {
                    transitionsToRemove.Add(transition);
                }
            }
            transitionsRepository.Remove(transitionsToRemove);
        }

        private static void UpdateTransitions(IVisualizationRoot visualizationRoot, ITransitionsRepository transitionsRepository, IScreenTreeNodeModel screen, TransitionsEditorViewModel viewModel, IMessenger messenger)
        {
            // ToList takes a fixed snapshot of the current transitions, so the removed messages
            // and the removal both work on the same set.
            var currentTransition = transitionsRepository.GetTransitionsForScreen(screen.ScreenModel).OfType<ITransitionByVariable>().ToList();
            currentTransition.ForEach(t => messenger.Send(new ReferenceToVariableRemovedMessage(t.Variable.Id, t.Id)));
            transitionsRepository.Remove(currentTransition);
            // Rows rejected by ToModel, those with no screen or no variable, are filtered out
            // before the cast. The added messages are sent before the new transitions reach the
            // repository.
            var vms = viewModel.Transitions.Select(vm => vm.ToModel(visualizationRoot, screen.ScreenModel)).Where(t => t is not null).Cast<ITransitionByVariable>().ToList();
            vms.ForEach(t => messenger.Send(new ReferenceToVariableAddedMessage(t.Variable, t.Id, false, t.ToString()!)));
            transitionsRepository.Add(vms);
            screen.ScreenTransitions = Enumerable.Empty<ITransition>();
        }
    }
}
