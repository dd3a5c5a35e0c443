/*
 * Holds the tree of screen groups and screens behind a graphic display and keeps it in step with
 * the host view, the variable-references manager and a command repository. The constructor builds
 * a TreeCommandsRepository from local callbacks that create, add and delete nodes, then takes the
 * toolbar commands from it. LoadDefaultTree or Deserialize fills the root, and both first add a
 * system group when the display type is the low-resources one. Each lookup walks the whole tree
 * depth-first through FlattenNodes, and serialization round-trips only user groups as UTF-8 JSON.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System.Collections;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree
{
    public class VisualizationTreeModel : IVisualizationRoot
    {
        #region Fields and constructor

        /// <summary>
        /// Top of the tree; its direct children are the group nodes, and screens sit below those.
        /// </summary>
        private readonly RootNode _root;
        private readonly Factories.IScreensNodesFactory _factory;
        private readonly IPersistencyModelSerializer _serializer;
        private readonly IVariablesReferencesManager _referenceManager;
        private readonly IHost _host;
        private readonly IMessenger _messenger;
        private readonly IThemeManager _themeManager;
        private readonly IVariableSelector _variableSelector;
        private readonly ITransitionsRepository _transitionsRepository;
        private readonly IHostVariableManager _hostVariableManager;
        private readonly ISpecification<VisualControlModel> _controlOutOfScreenSpecification;
        private readonly IDialogMessageService _dialogMessageService;
        private readonly ICreateDefaultStyleService _createDefaultStyleService;
        private readonly IDuplicateStyleService _duplicateStyleService;
        private readonly IChangeVisualizationStyleService _changeStyleService;
        private readonly IStyleRepository _styleRepository;
        private readonly IControlDisplayDataProvider _controlDisplayData;
        private readonly IGroupStyleApplicationService _groupStyleApplicationService;
        /// <summary>
        /// Only decides which toolbar commands exist; LoadDefaultTree and Deserialize take their
        /// own display-type argument instead.
        /// </summary>
        private readonly string _displayType;

        internal VisualizationTreeModel(RootNode root, Jalmenex.LibraryGraphDisplay.Factories.IScreensNodesFactory factory,
            IPersistencyModelSerializer serializer, IHost host,
            IVariablesReferencesManager variablesReferencesManager, IMessenger messenger,
            IThemeManager themeManager, IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository, IHostVariableManager hostVariableManager,
            ISpecification<VisualControlModel> controlOutOfScreenSpecification, IDialogMessageService dialogMessageService,
            ICreateDefaultStyleService createDefaultStyleService, IDuplicateStyleService duplicateStyleService, IChangeVisualizationStyleService changeStyleService,
            IStyleRepository styleRepository, IControlDisplayDataProvider controlDisplayData,
            IGroupStyleApplicationService groupStyleApplicationService, string displayType)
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
            // These services are stored without null checks and handed to the command repository
            // as given.
            _controlOutOfScreenSpecification = controlOutOfScreenSpecification;
            _dialogMessageService = dialogMessageService;
            _createDefaultStyleService = createDefaultStyleService;
            _duplicateStyleService = duplicateStyleService;
            _changeStyleService = changeStyleService;
            _styleRepository = styleRepository;
            _controlDisplayData = controlDisplayData;
            _groupStyleApplicationService =
                groupStyleApplicationService ??
                throw new ArgumentNullException(nameof(groupStyleApplicationService));
            _displayType = displayType;
            // The repository must exist before the toolbar commands, which are read from it; its
            // callbacks read TreeCommandsRepository only when they run, so by then it is set.
            TreeCommandsRepository = CreateCommandCommandsRepository();
            ToolbarCommands = CreateToolbarCommands(TreeCommandsRepository);
        }

        #endregion

        #region Public properties

        public IEnumerable<ITreeNode> TreeNodeDescriptions => _root.ToEnumerable();

        public IEnumerable<ITreeNodeCommand> ToolbarCommands { get; }

        public void LoadDefaultTree(string displayType)
        {
            // Builds one user group named by CreateName, with a single user screen from the
            // factory, and appends it to the root.
            void CreateDefaultModels()
            {
                var userGroup = new UserGroupNode($"{CreateName(_root)}", _messenger);
                _factory.CreateUserScreen(userGroup, this);
                _root.AddChild(userGroup);

            }

            // The system group is added before the user group, so it comes first among the root's
            // children.
            if (displayType == "GraphicDisplayLowResources")
            {
                CreateSystemGroup();
            }

            CreateDefaultModels();
            // Registers binding info for every user screen in the tree, including any from earlier
            // loads, because UserScreenNodes is recomputed here.
            _referenceManager.AddScreensBindingInfo(UserScreenNodes);
        }

        /// <summary>
        /// System screens come before user screens in the result.
        /// </summary>
        public IEnumerable<IGraphicScreen> Screens => SystemScreens.Concat(UserScreens);

        public IEnumerable<IUserGraphicScreen> UserScreens => UserScreenNodes.Select(n => n.ScreenModel);

        /// <summary>
        /// Each of these properties re-walks the whole tree on every enumeration; nothing is
        /// cached.
        /// </summary>
        public IEnumerable<IGraphicScreen> SystemScreens => FlattenNodes(_root).OfType<ISystemScreenTreeNodeModel>()
            .Select(item => item.ScreenModel);

        public IEnumerable<IEditableTreeNodeModel> ScreenNodes => FlattenNodes(_root).OfType<IEditableTreeNodeModel>();

        public IEnumerable<IScreenTreeNodeModel> UserScreenNodes => FlattenNodes(_root).OfType<IScreenTreeNodeModel>();

        /// <summary>
        /// Only direct children of the root count, so groups nested deeper are not listed.
        /// </summary>
        public IEnumerable<ITreeNode> ScreenGroups => _root.Children.OfType<BaseGroupNode>();

        public IStyleRepository StyleRepository => _styleRepository;

        public IGroupStyleApplicationService GroupStyleApplicationService => _groupStyleApplicationService;

        #endregion

        #region Internal properties

        internal ITreeCommandsRepository TreeCommandsRepository { get; set; }

        #endregion

        #region Public methods

        public IEnumerable<int> ColorEditorCustomColors { get; set; }

        /// <summary>
        /// Only user groups are written; the system group is not saved and Deserialize rebuilds it
        /// from the display type.
        /// </summary>
        public IEnumerable<byte> Serialize()
        {
            var groups = _root.Children.OfType<UserGroupNode>();
            var json = _serializer.Serialize(groups, this, _root);
            return System.Text.Encoding.UTF8.GetBytes(json);
        }

        public void Deserialize(IEnumerable<byte> data, string displayType)
        {
            // Adds to whatever the root already holds, so the system group precedes the
            // deserialized groups.
            if (displayType == "GraphicDisplayLowResources")
            {
                CreateSystemGroup();
            }

            // The bytes are decoded as UTF-8, matching Serialize.
            var json = System.Text.Encoding.UTF8.GetString(data.ToArray());
            _serializer.DeserializeGroups(json, this, _root)
                .ToList()
                .ForEach(_root.AddChild);
        }

        /// <summary>
        /// Matches on FullName and throws ArgumentException when no user screen has that name,
        /// never returning null.
        /// </summary>
        public IUserGraphicScreen GetScreenByFullName(string screenName)
        {
            var screen = FlattenNodes(_root).OfType<IScreenTreeNodeModel>()
                .FirstOrDefault(s => s.FullName == screenName)
                ?.ScreenModel;
            if (screen == null)
            {
                throw new ArgumentException($"{screenName} not found");
            }

            return screen;
        }

        /// <summary>
        /// Any node can match, groups and the root included, not only screens; an unknown id throws
        /// ArgumentException.
        /// </summary>
        public string GetScreenNameById(Guid id)
        {
            var screenName = FlattenNodes(_root)
                .FirstOrDefault(s => s.Id == id)
                ?.FullName;
            if (screenName == null)
            {
                throw new ArgumentException($"{id} not found");
            }

            return screenName;
        }

        /// <summary>
        /// Returns null for an unknown id, unlike the two lookups above.
        /// </summary>
        public ITreeNode? GetNodeById(Guid id) => FlattenNodes(_root).FirstOrDefault(s => s.Id == id);

        /// <summary>
        /// Returns the first user screen whose interactive elements include the control id, or null
        /// when none does.
        /// </summary>
        public IScreenTreeNodeModel? GetScreenWithControl(Guid controlId) =>
            FlattenNodes(_root)
                .OfType<UserScreenNode>()
                .Select(s => new { node = s, controls = s.ScreenModel.InteractiveElements })
                .FirstOrDefault(t => t.controls
                    .Select(c => c.Id)
                    .Contains(controlId))
                ?.node;

        /// <summary>
        /// An unknown node or target id gives false; otherwise the node's own CanMoveTo decides.
        /// </summary>
        public bool CanMoveNode(Guid nodeToMove, Guid targetParent, int insertionPosition)
        {
            var node = GetNodeById(nodeToMove);
            var parent = GetNodeById(targetParent);
            if (node == null || parent == null)
            {
                return false;
            }

            return node.CanMoveTo(parent, insertionPosition);
        }

        public void MoveNode(Guid nodeToMove, Guid targetParent, int position)
        {
            var node = GetNodeById(nodeToMove);
            var parent = GetNodeById(targetParent);
            // A disallowed move returns silently, with no exception and no host call.
            if (!CanMoveNode(nodeToMove, targetParent, position))
            {
                return;
            }

            // The model moves first, then the host view is told to mirror it.
            node.MoveTo(parent, position);
            _host.MoveNode(node, targetParent, position);
        }

        #endregion

        #region Private methods

        private ITreeCommandsRepository CreateCommandCommandsRepository()
        {
            // Always adds a new group at root level, with one new screen, and registers both the
            // screen's bindings and the group with the host under the root.
            void CreateScreenGroup(ITreeNode parent)
            {
                var userGroup = new UserGroupNode($"{CreateName(_root)}", _messenger);
                var newScreen = _factory.CreateUserScreen(userGroup, this);
                _referenceManager.AddScreensBindingInfo(newScreen.ToEnumerable());
                _root.AddChild(userGroup);
                _host.AddChildToNode(userGroup, _root.Id, TreeCommandsRepository, this, _styleRepository, _groupStyleApplicationService);
            }

            void CreateScreen(ITreeNode parent)
            {
                // Only user groups accept new screens; any other parent throws.
                if (parent is not UserGroupNode groupNode)
                {
                    throw new ArgumentException(Resources.WrongTreeNodeType);
                }

                var newScreen = _factory.CreateUserScreen(parent, this);

                // A new graphical screen takes its background color from the style loaded by the
                // group's StyleId.
                if (newScreen.ScreenModel is IGraphicalUserScreen graphicalScreen)
                {
                    var style = _styleRepository.LoadByLabel(groupNode.StyleId);

                    graphicalScreen.BackgroundColor = style.Parameters.BackgroundColor;
                }

                _referenceManager.AddScreensBindingInfo(newScreen.ToEnumerable());
                _host.AddChildToNode(newScreen, parent.Id, TreeCommandsRepository, this, _styleRepository, _groupStyleApplicationService);
            }

            void OnNodeDeleted(ITreeNode node)
            {
                // The list includes the deleted node itself; a node without a parent is removed
                // from the host under Guid.Empty.
                var flattenNodes = FlattenNodes(node).ToList();
                flattenNodes.ForEach(n => _host.RemoveChildFromNode(n, n.Parent?.Id ?? Guid.Empty));
                _referenceManager.RemoveScreensBindingInfo(flattenNodes.OfType<IScreenTreeNodeModel>());
            }

            // Used when an existing model, such as a pasted subtree, joins the tree: the host gets
            // the node, every user screen below it gets bindings, and the host is flagged as
            // changed.
            void AddModelToTree(ITreeNode model, ITreeNode parent)
            {
                _host.AddChildToNode(model, parent.Id, TreeCommandsRepository, this, _styleRepository, _groupStyleApplicationService);
                var screens = FlattenNodes(model).OfType<UserScreenNode>().ToList();
                _referenceManager.AddScreensBindingInfo(screens);
                _host.NotifyOnVisualizationChanges(true);
            }

            return new TreeCommandsRepository(_host, _serializer,
                CreateScreen, CreateScreenGroup, AddModelToTree, OnNodeDeleted,
                _messenger, new ClipboardTool(),
                _variableSelector, _transitionsRepository, this, _hostVariableManager,
                _controlOutOfScreenSpecification, _dialogMessageService,
                _createDefaultStyleService, _duplicateStyleService, _changeStyleService,
                _styleRepository, _controlDisplayData);
        }

        internal static string CreateName(ITreeNode node)
        {
            // The prefix depends on the parent: the group label under the root, the screen label
            // under a user group, and "_" elsewhere.
            var prefix = node is RootNode
                ? Resources.ScreenGroup
                : node is UserGroupNode
                    ? Resources.Screen
                    : "_";
            // Collects the numbers already used after the prefix; the leading space survives
            // Substring, and int.TryParse accepts it.
            var existingNameNums = node.Children
                .Select(c => c.Title)
                .Where(c => c.StartsWith(prefix))
                .Select(c => c.Substring(prefix.Length))
                .Where(s => int.TryParse(s, out _))
                .Select(int.Parse)
                .ToHashSet();

            var number = 1;

            // Picks the smallest free positive number: with children "P 1" and "P 3", the set is
            // {1, 3} and the new name is "P 2".
            while (existingNameNums.Contains(number))
                number++;

            return $"{prefix} {number}";
        }

        private IEnumerable<ITreeNodeCommand> CreateToolbarCommands(ITreeCommandsRepository treeCommandsRepository)
        {
            var commands = new List<ITreeNodeCommand>()
            {
                treeCommandsRepository.AddScreenCommand,
                treeCommandsRepository.DeleteNodeCommand
            };
            // The styles-editor command is left out only for the "SlotDisplay" type.
            if (_displayType != "SlotDisplay")
                commands.Add(treeCommandsRepository.OpenVisualizationStylesEditorCommand);
            return commands;
        }

        /// <summary>
        /// Lazy pre-order depth-first walk that yields the given node before all its descendants.
        /// </summary>
        private IEnumerable<ITreeNode> FlattenNodes(ITreeNode node)
        {
            yield return node;
            var descendant = FlattenNodes(node.Children);
            foreach (var d in descendant)
            {
                yield return d;
            }
        }

        /// <summary>
        /// Walks siblings in order, yielding each one followed by its whole subtree.
        /// </summary>
        private IEnumerable<ITreeNode> FlattenNodes(IEnumerable<ITreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;
                var descendant = FlattenNodes(node.Children);
                foreach (var d in descendant)
                {
                    yield return d;
                }
            }
        }

        /// <summary>
        /// Builds the system group with a loading-image screen from the factory and appends it to
        /// the root.
        /// </summary>
        private void CreateSystemGroup()
        {
            var systemGroup = new SystemGroupNode(Resources.SystemScreenGroup, _messenger);

            _factory.CreateLoadingImageScreen(systemGroup, this);
            _root.AddChild(systemGroup);
        }

        #endregion

    }
}
