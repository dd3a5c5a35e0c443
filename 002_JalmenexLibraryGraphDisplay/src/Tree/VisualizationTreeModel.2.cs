/*
 * Owns the screen tree under one root node and keeps the host and the variable-reference manager
 * in step with it. Construction builds a command repository whose actions call back into this
 * model to create screens, add supplied models and remove deleted subtrees. Each of those
 * callbacks updates the host and registers or drops screen binding info. Queries walk the whole
 * tree depth-first. Persistence writes only user groups as UTF-8 text, so loading or creating a
 * default tree first adds the system group for the low-resource display type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CommunityToolkit.Mvvm.Messaging;
using DomainTemplates;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.Tree
{
    /// <summary>
    /// Represents visualization tree
    /// </summary>
    public class VisualizationTreeModel : IVisualizationRoot
    {
        /// <summary>
        /// The single root. Every query flattens from here, and only its direct children count as
        /// groups.
        /// </summary>
        readonly RootNode _root;
        readonly IScreensNodesFactory _factory;
        readonly IPersistencyModelSerializer _serializer;
        readonly IVariablesReferencesManager _referenceManager;
        readonly IHost _host;
        readonly IMessenger _messenger;
        readonly IThemeManager _themeManager;
        readonly IVariableSelector _variableSelector;
        readonly ITransitionsRepository _transitionsRepository;
        readonly IHostVariableManager _hostVariableManager;
        readonly ISpecification<VisualControlModel> _controlOutOfScreenSpecification;
        readonly IDialogMessageService _dialogMessageService;

        internal VisualizationTreeModel(RootNode root, IScreensNodesFactory factory,
            IPersistencyModelSerializer serializer, IHost host, IVariablesReferencesManager variablesReferencesManager,
            IMessenger messenger, IThemeManager themeManager, IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository, IHostVariableManager hostVariableManager,
            ISpecification<VisualControlModel> controlOutOfScreenSpecification,
            IDialogMessageService dialogMessageService)
        {
            _root = root ?? throw new ArgumentNullException(nameof(root));
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _referenceManager = variablesReferencesManager ?? throw new ArgumentNullException(nameof(variablesReferencesManager));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
            _themeManager = themeManager ?? throw new ArgumentNullException(nameof(themeManager));
            _variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
            _transitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
            _hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
            _controlOutOfScreenSpecification = controlOutOfScreenSpecification;
            _dialogMessageService = dialogMessageService;
            // Built last because the repository receives this instance and callbacks that use the
            // fields assigned above; the toolbar list then reuses two of its commands.
            TreeCommandsRepository = CreateCommandCommandsRepository();
            ToolbarCommands = CreateToolbarCommands(TreeCommandsRepository);
        }

        /// <summary>
        /// Gets tree nodes descriptions that are available
        /// </summary>
        /// <value>
        /// Enumeration with the root node
        /// </value>
        public IEnumerable<ITreeNode> TreeNodeDescriptions =>  _root.ToEnumerable();

        /// <summary>
        /// Gets the toolbar commands of vidualization tree
        /// </summary>
        /// <value>
        /// Commands that will be displayed in tree toolbar
        /// </value>
        public IEnumerable<ITreeNodeCommand> ToolbarCommands { get; }


        /// <summary>
        /// Creates the tree default model
        /// </summary>
        public void LoadDefaultTree(string displayType)
        {
            // Names the group from the root's existing group titles, and has the factory put one
            // user screen in it before the group joins the tree.
            UserGroupNode CreateDefaultModels()
            {
                var group = new UserGroupNode(CreateName(_root), _messenger);
                _factory.CreateUserScreen(group, this);
                return group;
            }

            // The low-resource display type gets a system group with a loading-image screen, added
            // to the root before the default user group.
            if (displayType == "GraphicDisplayLowResources")
            {
                CreateSystemGroup();
            }

            var group = CreateDefaultModels();
            _root.AddChild(group);
            // Registers binding info for every user screen in the whole tree, not only the new
            // one.
            _referenceManager.AddScreensBindingInfo(UserScreenNodes);
        }

        /// <summary>
        /// Gets the screens that are available 
        /// </summary>
        /// <value>
        /// System screens followed by user screens
        /// </value>
        public IEnumerable<IGraphicScreen> Screens => SystemScreens.Concat(UserScreens);
        
        /// <summary>
        /// Gets the user screens.
        /// User screen is a screen that is ready for edition
        /// </summary>
        /// <value>
        /// User screens models
        /// </value>
        public IEnumerable<IUserGraphicScreen> UserScreens => UserScreenNodes.Select(n => n.ScreenModel);


        /// <summary>
        /// Gets the system screens.
        /// System screen is added by the system an cannot be modified
        /// </summary>
        /// <value>
        /// System screens.
        /// </value>
        public IEnumerable<IGraphicScreen> SystemScreens => FlattenNodes(_root).OfType<ISystemScreenTreeNodeModel>().Select(item => item.ScreenModel);

        /// <summary>
        /// These walk depth-first from the root, the root included. They are lazy and re-walk the
        /// tree on each enumeration.
        /// </summary>
        public IEnumerable<IEditableTreeNodeModel> ScreenNodes => FlattenNodes(_root).OfType<IEditableTreeNodeModel>();
        public IEnumerable<IScreenTreeNodeModel> UserScreenNodes => FlattenNodes(_root).OfType<IScreenTreeNodeModel>();

        public IEnumerable<ITreeNode> ScreenGroups => _root.Children.OfType<BaseGroupNode>();
        /// <summary>
        /// Set once in the constructor; the converter reads it to build each node's command list.
        /// </summary>
        internal ITreeCommandsRepository TreeCommandsRepository { get; set; }

        public IEnumerable<int> ColorEditorCustomColors { get; set; }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        public IEnumerable<byte> Serialize()
        {
            // Only user groups are serialized; Deserialize rebuilds the system group from the
            // display type instead.
            var groups = _root.Children.OfType<UserGroupNode>();
            var x = _serializer.Serialize(groups, this, _root);
            return Encoding.UTF8.GetBytes(x);
        }

        /// <summary>
        /// Deserializes the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Deserialize(IEnumerable<byte> data, string displayType)
        {
            // Created before the deserialized groups are added, so the system group is added to
            // the root first, as in LoadDefaultTree.
            if (displayType == "GraphicDisplayLowResources")
            {
                CreateSystemGroup();
            }

            var x = Encoding.UTF8.GetString(data.ToArray());
            var deserialize = _serializer.DeserializeGroups(x, this, _root);
            // ToList materializes the serializer's result before the groups are added to the root.
            deserialize.ToList().ForEach(_root.AddChild);
        }

        
        /// <summary>
        /// Gets a user screen by using the screenName 
        /// </summary>
        /// <param name="screenName">Full name of the screen</param>
        /// <returns>
        /// a User created screen 
        /// </returns>
        /// <exception cref="ArgumentException">Screen not found</exception>
        public IUserGraphicScreen GetScreenByFullName(string screenName)
        {
            // Compares full names with exact, case-sensitive string equality and takes the first
            // match in depth-first order.
            var screen = FlattenNodes(_root).OfType<IScreenTreeNodeModel>()
                .FirstOrDefault(s => s.FullName == screenName)?.ScreenModel;

            if (screen == null)
            {
                throw new ArgumentException(screenName + " not found");
            }
            
            return screen;
        }

        public string GetScreenNameById(Guid id)
        {
            // Searches every node, including groups and the root. A missing id and a null full
            // name both end in the exception.
            var name = FlattenNodes(_root)
                .FirstOrDefault(s => s.Id == id)
                ?.FullName;

            if (name == null)
            {
                throw new ArgumentException($"{id} not found");
            }

            return name;
        }

        public ITreeNode GetNodeById(Guid id)
        {
            // Returns null when no node has the id; CanMoveNode relies on this.
            var node = FlattenNodes(_root)
                .FirstOrDefault(s => s.Id == id);

            return node;
        }

        /// <summary>
        /// Gets a user screen by using a control id
        /// </summary>
        /// <param name="controlId">The screen control ID</param>
        /// <returns>
        /// a User created screen 
        /// </returns>
        public IScreenTreeNodeModel GetScreenWithControl(Guid controlId)
        {
            // Only UserScreenNode instances are searched. The first one in depth-first order whose
            // interactive elements include the id wins, and null is returned when none does.
            return FlattenNodes(_root).OfType<UserScreenNode>().
                Select(s => new {node = s, controls = s.ScreenModel.InteractiveElements}).
                FirstOrDefault(t => t.controls.Select(c => c.Id).Contains(controlId))?.node;
        }
        

        public bool CanMoveNode(Guid nodeToMove, Guid targetParent)
        {
            var node = GetNodeById(nodeToMove);
            var parent = GetNodeById(targetParent);

            if (node == null || parent == null)
            {
                return false;
            }

            // Position -1 is passed because only the target parent is known here; the node's own
            // type decides, and groups always refuse.
            return node.CanMoveTo(parent, -1);
        }

        public void MoveNode(Guid nodeToMove, Guid targetParent, int position)
        {
            var node = GetNodeById(nodeToMove);
            var parent = GetNodeById(targetParent);

            // The lookups above may return null, but this check returns before either is used, so
            // a missing id or a refused move is silently ignored.
            if (!CanMoveNode(nodeToMove, targetParent))
            {
                return;
            }

            // The model moves first, and the host is told afterwards with the same target parent
            // id and position.
            node.MoveTo(parent, position);
            _host.MoveNode(node, targetParent, position);
        }

        /// <summary>
        /// Creates the command commands repository .
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// the commands execution has been programmed in this place
        /// this is not the best approach adding a dependancy to comand element 
        /// </remarks>
        ITreeCommandsRepository CreateCommandCommandsRepository()
        {
            // These local functions are handed to the repository as its create-screen and
            // model-added callbacks.
            void ScreenCommandAction(ITreeNode parent)
            {
                CreateScreen(parent);
            }

            void OnModelAdded(ITreeNode model, ITreeNode parent)
            {
                AddModelToTree(model, parent);
            }

            return new TreeCommandsRepository(_host, _serializer, ScreenCommandAction,
                OnModelAdded, OnNodeDeleted, _messenger, new InfrastructureLayer.Details.ClipboardTool(),
                _variableSelector, _transitionsRepository, this, _hostVariableManager,
                _controlOutOfScreenSpecification,
                _dialogMessageService);
        }

        /// <summary>
        /// Creates the name using ScreenNode as default.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>ScreenNode number as string</returns>
        /// <remarks>
        /// If <paramref name="node"/> is <see cref="RootNode"/>, creates ScreenGroup name
        /// </remarks>
        internal static string CreateName(ITreeNode node)
        {
            // The root numbers groups, user groups number screens, and any other node uses "_" as
            // its prefix.
            var prefix = node switch
            {
                RootNode _ => Properties.Resources.ScreenGroup,
                UserGroupNode _ => Properties.Resources.Screen,
                _ => "_"
            };

            // Keeps child titles that start with the prefix, removes every occurrence of the
            // prefix and parses the rest; int parsing accepts the leading space left by the
            // "{prefix} {n}" format. Example: titles "<prefix> 1", "<prefix> 3" and "Other" give 1
            // and 3, so the next name is "<prefix> 4" and the gap at 2 is not reused. With no
            // numbered children the result is "<prefix> 1".
            var screens = node.Children
                .Select(c => c.Title)
                .Where(c => c.StartsWith(prefix))
                .Select(c => c.Replace(prefix, ""))
                .Where(s => int.TryParse(s, out _))
                .Select(s => int.Parse(s));

            var nextName = screens.Any() ? screens.Max() + 1 : 1;

            var algo = $"{prefix} {nextName}";
            return algo;
        }

        /// <summary>
        /// The toolbar offers add-screen and delete, reusing the repository's command instances.
        /// </summary>
        IEnumerable<ITreeNodeCommand> CreateToolbarCommands(ITreeCommandsRepository treeCommandsRepository)
        {
            return new List<ITreeNodeCommand>
            {
                treeCommandsRepository.AddScreenCommand,
                treeCommandsRepository.DeleteNodeCommand
            };
        }

        void CreateScreen(ITreeNode parent)
        {
            // The factory builds the screen under the parent, and binding info is registered
            // before the host is asked to add it.
            var model = _factory.CreateUserScreen(parent, this);
            _referenceManager.AddScreensBindingInfo(model.ToEnumerable());

            _host.AddChildToNode(model, parent.Id, TreeCommandsRepository);
        }

        void OnNodeDeleted(ITreeNode node)
        {
            // Flattens the deleted subtree first, the node itself included. It removes each node
            // from the host under its own parent id, or Guid.Empty for a parentless node, then
            // drops binding info for every screen in the subtree.
            var nodes = FlattenNodes(node).ToList();
            nodes.ForEach(n => _host.RemoveChildFromNode(n, n.Parent?.Id ?? Guid.Empty));
            _referenceManager.RemoveScreensBindingInfo(nodes.OfType<IScreenTreeNodeModel>());
        }

        /// <summary>
        /// Pre-order, depth-first and lazy: yields the node, then each child followed by that
        /// child's descendants. Expects Children to be non-null on every visited node.
        /// </summary>
        IEnumerable<ITreeNode> FlattenNodes(ITreeNode node)
        {
            yield return node;

            var children = FlattenNodes(node.Children);

            foreach (var child in children)
            {
                yield return child;
            }
        }

        /// <summary>
        /// The sequence overload that carries the recursion; each nesting level re-yields its
        /// descendants through its own iterator.
        /// </summary>
        IEnumerable<ITreeNode> FlattenNodes(IEnumerable<ITreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;

                var children = FlattenNodes(node.Children);
                foreach (var child in children)
                {
                    yield return child;
                }
            }
        }

        void AddModelToTree(ITreeNode model, ITreeNode parent)
        {
            // Adds a model supplied by the repository, together with everything under it. The host
            // gets the model, every UserScreenNode in its subtree gets binding info, and the host
            // project is then notified. The host must also implement IHostProject, or the cast
            // throws.
            _host.AddChildToNode(model, parent.Id, TreeCommandsRepository);
            var screens = FlattenNodes(model)
                .OfType<UserScreenNode>()
                .ToList();

            _referenceManager.AddScreensBindingInfo(screens);
            ((IHostProject)_host).NotifyOnVisualizationChanges(true);
        }

        void CreateSystemGroup()
        {
            // The system group is given a loading-image screen by the factory and then added to
            // the root.
            var group = new SystemGroupNode(Properties.Resources.SystemScreenGroup, _messenger);
            _factory.CreateLoadingImageScreen(group, this);
            _root.AddChild(group);
        }
    }
}
