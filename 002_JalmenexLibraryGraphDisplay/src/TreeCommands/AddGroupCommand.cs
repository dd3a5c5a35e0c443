/*
 * Adds a new group under the tree's root and gives it a first screen. Execute accepts only the
 * root view model and creates the group model under the root's model with a generated name. It
 * passes the group view model returned by the createGroup callback to createScreen, and last it
 * marks the project modified.
 */
namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System;

    using Jalmenex.General.Interfaces;
    using Jalmenex.LibraryGraphDisplay.Models.Tree;
    using Jalmenex.LibraryGraphDisplay.Properties;
    using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
    using Jalmenex.ProgrammableRelayGeneral.Interfaces;

    class AddGroupCommand : BaseNodeCommand
    {
        private readonly IVisualizationEditorHost _host;
        private readonly Func<BaseTreeNodeViewModel, BaseTreeNodeViewModel> _createGroup;
        private readonly Action<BaseTreeNodeViewModel> _createScreen;

        public AddGroupCommand(IVisualizationEditorHost host, Func<BaseTreeNodeViewModel, BaseTreeNodeViewModel> createGroup, Action<BaseTreeNodeViewModel> createScreen)
        {
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _createGroup = createGroup ?? throw new ArgumentNullException(nameof(createGroup));
            _createScreen = createScreen ?? throw new ArgumentNullException(nameof(createScreen));
        }

        public override void Execute(ITreeNodeDescription target)
        {
            if (!(target is RootTreeNodeViewModel))
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }

            var targetVM = target as BaseTreeNodeViewModel;
            // The name is one past the highest number among children carrying the prefix, so with
            // prefix _ and children _1 and _2 it is _3.
            GroupModel.CreateModelWithParent(targetVM.TreeNodeModel, GenerateNameNode(targetVM));
            _createScreen(_createGroup(targetVM));
            _host.SetModifiedProject();
        }
    }
}
