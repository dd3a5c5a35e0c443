/*
 * Turns the visualization tree model into message descriptions for display. Each top node is
 * walked recursively, and every node becomes a description carrying its id, title, image, parent
 * id, child descriptions, the commands for its node type and a default command id. The model's
 * toolbar commands are mapped alongside. Top-level nodes get a property-grid decorator as their
 * properties object; every deeper node serves as its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using VisualizationContext.Messages;

namespace Jalmenex.LibraryGraphDisplay.Tree
{
    static class InnerTreeToContextTreeConverter
    {
        public static TreeDescription Convert(VisualizationTreeModel  tree)
        {
            
            return new TreeDescription(ConvertNodes(tree), ConvertCommands(tree.ToolbarCommands));
        }

        static IEnumerable<NodeDescription> ConvertNodes(VisualizationTreeModel tree)
        {
            // The Select is lazy, so a new decorator is created each time the result is
            // enumerated, and only these top nodes get one.
            return tree.TreeNodeDescriptions.Select(node =>
            {
                var propertiesViewModel = new TreeNodePropertyGridDecorator(node, tree);
                return CreateNodeDescription(node,
                    tree.TreeCommandsRepository, propertiesViewModel);
            });
        }
        public static NodeDescription ConvertNode(ITreeNode node, ITreeCommandsRepository commandsRepo)
        {
            return CreateNodeDescription(node,
                commandsRepo, node);
        }

        static NodeDescription CreateNodeDescription(ITreeNode node, ITreeCommandsRepository commandsRepo, object propertiesViewModel)
        {
            // Recurses depth-first. A node whose Children is null yields null here rather than an
            // empty list, and each child passes itself as its properties object.
            var childNodes = node.Children?.Select(childNode =>
                    CreateNodeDescription(childNode,
                    commandsRepo, childNode)
                )
                .ToList();

            // Guid.Empty marks a node with no parent, such as the root.
            var parent = node.Parent?.Id ?? Guid.Empty;
            var commands = ConvertCommands(SelectCommandsForNode(node, commandsRepo));

            return new NodeDescription(node.Id, node.Title, node.Image, node.Description, parent,
                childNodes, commands, SelectDefaultCommand(node, commandsRepo), propertiesViewModel);
        }

        static IEnumerable<CommandDescription> ConvertCommands(IEnumerable<ITreeNodeCommand> commands)
        {
            return commands.Select(c => new CommandDescription(c.Title, c.Description, c.Image, c.Id));
        }

        static IList<ITreeNodeCommand> SelectCommandsForNode(ITreeNode node, ITreeCommandsRepository commandsRepo)
        {
            // Cases are tried top to bottom, so a node matching several cases gets the first
            // case's list. A system screen that also matched IScreenTreeNodeModel would get only
            // the open-editor command. Nodes matching no case get an empty list.
            switch (node)
            {
                case ISystemScreenTreeNodeModel _:
                    return new List<ITreeNodeCommand>
                    {
                        commandsRepo.OpenEditorCommand
                    };
                case UserGroupNode _:
                    return new List<ITreeNodeCommand>
                    {
                        commandsRepo.AddScreenCommand,
                        commandsRepo.CopyNodeCommand,
                        commandsRepo.PasteNodeCommand,
                        commandsRepo.DeleteNodeCommand
                    };
                case IScreenTreeNodeModel _:
                    return new List<ITreeNodeCommand>
                    {
                        commandsRepo.OpenEditorCommand,
                        commandsRepo.OpenScreensTransitionsEditorCommand,
                        commandsRepo.CopyNodeCommand,
                        commandsRepo.PasteNodeCommand,
                        commandsRepo.DeleteNodeCommand
                    };
                case RootNode _:
                    return new List<ITreeNodeCommand>
                    {
                        commandsRepo.PasteNodeCommand
                    };
                default:
                    return new List<ITreeNodeCommand>();
            }
        }

        /// <summary>
        /// Returns the id of the command run as the node's default action, or Guid.Empty when there
        /// is none; both kinds of screen default to the open-editor command.
        /// </summary>
        static Guid SelectDefaultCommand(ITreeNode node, ITreeCommandsRepository commandsRepo)
        {
            switch (node)
            {
                case IScreenTreeNodeModel _:
                case ISystemScreenTreeNodeModel _:
                    {
                        return commandsRepo.OpenEditorCommand.Id;
                    }
                default:
                    {
                        return Guid.Empty;
                    }
            }
        }
    }
}
