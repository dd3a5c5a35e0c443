/*
 * Adds a screen to a selected group. Execute rejects any target that is not a group view model,
 * hands the group to the createScreen callback, and then marks the project modified.
 */
namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System;

    using Jalmenex.General.Interfaces;
    using Jalmenex.LibraryGraphDisplay.Models.Tree;
    using Jalmenex.LibraryGraphDisplay.Properties;
    using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
    using Jalmenex.ProgrammableRelayGeneral.Interfaces;

    public class AddScreenCommand : BaseNodeCommand
    {
        private readonly IVisualizationEditorHost _host;
        private readonly Action<BaseTreeNodeViewModel> _createScreen;

        public AddScreenCommand(IVisualizationEditorHost host, Action<BaseTreeNodeViewModel> createScreen)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _createScreen = createScreen;
        }   

        public override void Execute(ITreeNodeDescription target)
        {
            if (!(target is GroupViewModel))
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }
            BaseTreeNodeViewModel targetVM = target as BaseTreeNodeViewModel;
            _createScreen(targetVM);
            // The modified flag is set only after the callback returns, so a throwing callback
            // leaves the project unmarked.
            _host.SetModifiedProject();
        }
    }

}
