/*
 * Builds a TreeDescription message from a VisualizationTreeModel. Each top-level node is mapped
 * recursively into a NodeDescription that carries its children, its parent id, a command list
 * chosen by node type, a default command id and a property-grid decorator. The toolbar commands
 * become CommandDescriptions. Convert handles the whole tree, and ConvertNode converts one node
 * and its subtree from repositories passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

using VisualizationContext.Messages;

namespace Jalmenex.LibraryGraphDisplay.Tree
{
    internal static class InnerTreeToContextTreeConverter
    {
        public static TreeDescription Convert(VisualizationTreeModel tree, IHostProject host)
        {
            // Select is deferred, so the nodes and commands are converted when the resulting
            // sequences are enumerated, and again on every further enumeration.
            return new TreeDescription(ConvertNodes(tree, tree.StyleRepository, tree.GroupStyleApplicationService, host), ConvertCommands(tree.ToolbarCommands));
        }

        private static IEnumerable<NodeDescription> ConvertNodes(VisualizationTreeModel tree, IStyleRepository styleRepository, ApplicationLayer.Interfaces.IGroupStyleApplicationService groupStyleApplicationService, IHostProject host)
        {
            // Only the entries listed in TreeNodeDescriptions are mapped here; their descendants
            // come from the recursion in CreateNodeDescription.
            return tree.TreeNodeDescriptions.Select(node => CreateNodeDescription(node, tree.TreeCommandsRepository, tree, styleRepository, groupStyleApplicationService, host));
        }

        public static NodeDescription ConvertNode(ITreeNode node, ITreeCommandsRepository commandsRepo, IVisualizationRoot visualizationRoot, IStyleRepository styleRepository, ApplicationLayer.Interfaces.IGroupStyleApplicationService groupStyleApplicationService, IHostProject host)
        {
            return CreateNodeDescription(node, commandsRepo, visualizationRoot, styleRepository, groupStyleApplicationService, host);
        }

        private static NodeDescription CreateNodeDescription(ITreeNode node, ITreeCommandsRepository commandsRepo, IVisualizationRoot visualizationRoot, IStyleRepository styleRepository, ApplicationLayer.Interfaces.IGroupStyleApplicationService groupStyleApplicationService, IHostProject host)
        {
            // Children are converted depth-first and materialized with ToList. When Children is
            // null, childs is null rather than an empty list.
            var childs = node.Children?
                .Select(childNode => CreateNodeDescription(childNode, commandsRepo, visualizationRoot, styleRepository, groupStyleApplicationService, host))
                 .ToList();
            // A node without a parent, such as the root, reports Guid.Empty as its parent id.
            var parentId = node.Parent?.Id ?? Guid.Empty;

            var commands = ConvertCommands(SelectCommandsForNode(node, commandsRepo));
            return new NodeDescription(node.Id, node.Title, node.Image, node.Description, parentId, childs, commands, SelectDefaultCommand(node, commandsRepo), new TreeNodePropertyGridDecorator(node, visualizationRoot, styleRepository, groupStyleApplicationService, host));
        }

        private static IEnumerable<CommandDescription> ConvertCommands(IEnumerable<ITreeNodeCommand> commands)
        {
            return commands.Select(c => new CommandDescription(c.Title, c.Description, c.Image, c.Id));
        }

        private static IList<ITreeNodeCommand> SelectCommandsForNode(ITreeNode node, ITreeCommandsRepository commandsRepo)
        {
            // Arms are tested top to bottom, so a node that matches several interfaces gets the
            // first list only. For example, a UserGroupNode that also implemented
            // IScreenTreeNodeModel would get the group commands. Unmatched node types get an empty
            // list, which means no commands.
            return node switch
            {
                ISystemScreenTreeNodeModel _ => new List<ITreeNodeCommand>
                {
                    commandsRepo.OpenEditorCommand,
                },
                UserGroupNode _ => new List<ITreeNodeCommand>
                {
                    commandsRepo.AddScreenCommand,
                    commandsRepo.CopyNodeCommand,
                    commandsRepo.PasteNodeCommand,
                    commandsRepo.DeleteNodeCommand,
                },
                IScreenTreeNodeModel _ => new List<ITreeNodeCommand>
                {
                    commandsRepo.OpenEditorCommand,
                    commandsRepo.OpenScreensTransitionsEditorCommand,
                    commandsRepo.CopyNodeCommand,
                    commandsRepo.PasteNodeCommand,
                    commandsRepo.DeleteNodeCommand,
                },
                RootNode _ => new List<ITreeNodeCommand>
                {
                    commandsRepo.AddGroupCommand,
                    commandsRepo.PasteNodeCommand,
                },
                _ => new List<ITreeNodeCommand>(),
            };
        }

        private static Guid SelectDefaultCommand(ITreeNode node, ITreeCommandsRepository commandsRepo)
        {
            // Screen and system screen nodes use the open-editor command as their default, and
            // every other node returns Guid.Empty for no default.
            return node is IScreenTreeNodeModel || node is ISystemScreenTreeNodeModel
                ? commandsRepo.OpenEditorCommand.Id
                : Guid.Empty;
        }
    }
}
