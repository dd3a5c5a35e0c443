/*
 * Wraps a tree-node command with the text, description and image shown for it, and reports whether
 * the command is enabled. Enablement comes from the command's CanExecute. The toolbar check passes
 * an empty node list.
 */
using System.Collections.Generic;
using CommandProcessor;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.ContainersVer2;
using Jalmenex.General.Interfaces;


namespace Jalmenex.Visualization.ApplicationLayer.ContainersVer2
{
    public sealed class CommandViewModel : ICommandDescription
    {
        private readonly TreeNodeCommand _command;
        public string Text { get; }
        public string Description { get; }
        public System.Drawing.Image Image { get; }
        public ITreeNodeCommand Command => _command;

        /// <summary>
        /// The toolbar asks without a selection.
        /// </summary>
        public System.Func<bool> CanExecuteFunc => () => GetEnabledStateByTreeNodes(System.Linq.Enumerable.Empty<ITreeNodeDescription>());
        public CommandViewModel(TreeNodeCommand command, string text, string description, System.Drawing.Image image)
        {
            Text = text;
            Description = description;
            Image = image;
            _command = command;
        }

        /// <summary>
        /// Returns false when the command fails with a ContractException whose base exception is
        /// UnhandledCommandException; any other exception is passed on to the caller.
        /// </summary>
        public bool GetEnabledStateByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes)
        {
            try
            {
                return _command.CanExecute(treeNodes);
            }
            catch (ContractException ex) when (ex.GetBaseException() is UnhandledCommandException)
            {
                return false;
            }
        }
    }
}
