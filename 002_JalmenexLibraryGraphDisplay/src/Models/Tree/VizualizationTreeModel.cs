/*
 * Keeps a tree of groups and screens in step with the view models that display it, and with a
 * reference manager that tracks the variable bindings of each screen. The nested factory builds
 * one view model per node model and picks the builder by the model's exact runtime type; each
 * builder wires context-menu commands that read the current selection only when they run. Adding,
 * pasting, deleting, renaming and loading nodes all pass through this class, so screen binding
 * info is registered, refreshed or removed at each of those steps. Deserialize replaces the root,
 * the reference manager, the toolbar commands and the copy-paste service together, then rebuilds
 * references from the loaded controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Persistency;
using Jalmenex.LibraryGraphDisplay.TreeCommands;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using BaseNodeCommand = Jalmenex.LibraryGraphDisplay.TreeCommands.BaseNodeCommand;

namespace Jalmenex.LibraryGraphDisplay.Models.Tree
{
    internal class VizualizationTreeModel : IVisualizationTree, IVisualizationRoot, IScreenDocumentOwner, IDisposable
    {
        internal static class TreeViewModelFactory
        {

            /// <summary>
            /// Keys are exact runtime types, so a model whose type is a subclass of one of these
            /// three, or any other type, makes the indexer in CreateViewModel throw
            /// KeyNotFoundException.
            /// </summary>
            private static Dictionary<Type,
                Func<BaseTreeNodeModel, BaseTreeNodeViewModel, VizualizationTreeModel, BaseTreeNodeViewModel>> dictionary
                    = new Dictionary<Type, Func<BaseTreeNodeModel, BaseTreeNodeViewModel, VizualizationTreeModel, BaseTreeNodeViewModel>>
                    {
                        {typeof(RootTreeNodeModel), CreateRootViewModel },
                        {typeof(ScreenTreeNodeModel), CreateScreenTreeNodeViewModel },
                        {typeof(GroupModel), CreateGroupViewModel },
                    };

            public static BaseTreeNodeViewModel CreateViewModel(BaseTreeNodeModel model,BaseTreeNodeViewModel parent, VizualizationTreeModel treeModel)
            {
                // The builder is chosen by GetType(), not by type tests, so inheritance is not
                // followed.
                var dicFunc = dictionary[model.GetType()];
                return dicFunc(model, parent, treeModel);
            }

            private static BaseTreeNodeViewModel CreateGroupViewModel(BaseTreeNodeModel model, BaseTreeNodeViewModel parent, VizualizationTreeModel treeModel)
            {

                // The lambda is evaluated when a command runs, not now, so every command sees the
                // selection current at that moment.
                Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection = () => treeModel.SelectedNodeDescriptions;
                Action<BaseTreeNodeViewModel> addScreenNodeAction = (selected) =>
                {
                    // The screen is created under the first selected node, not under the lambda's
                    // argument.
                    var seletecdScreen = getCurrentSelection().Cast<BaseTreeNodeViewModel>().First();

                    var screenNode = VisualizationAdapter.ScreenFactory.CreateScreen(seletecdScreen);
                    // The screen view model attaches itself to the selected node inside the
                    // factory, so the return value is not needed here.
                    CreateViewModel(screenNode, seletecdScreen, treeModel);
                };
                var commands = new List<ICommandDescription>
                {
                    new AddScreenCommandDescription(new AddScreenCommand(treeModel._host, addScreenNodeAction), getCurrentSelection),
                    new CopyNodeCommandDescription(new CopyMultipleCommand(treeModel._serializer), getCurrentSelection),
                    new PasteNodeCommandDescription(new PasteNodeCommand(treeModel._serializer, treeModel.AddModelToTree), getCurrentSelection),
                    new DeleteNodeCommandDescription(new DeleteNodeCommand(treeModel._host, treeModel.OnNodeDeleted), getCurrentSelection),
                };
                
                // The parent is given as null to the constructor and set afterwards by
                // AddChildSetParent on the parent view model.
                var vm = new GroupViewModel(model, commands, null);
                // Subscribing lets renames of the group refresh the binding info of the screens
                // beneath it.
                vm.PropertyChanged += treeModel.OnNodePropertyChanged;
                parent.AddChildSetParent(vm);
                
                return vm;
            }

            private static BaseTreeNodeViewModel CreateScreenTreeNodeViewModel(BaseTreeNodeModel model, BaseTreeNodeViewModel parent, VizualizationTreeModel treeModel)
            {

                Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection = () => treeModel.SelectedNodeDescriptions;
                // Screens get only copy and delete; add-screen and paste are offered by group and
                // root nodes.
                var commands = new List<ICommandDescription>
                {
                    new CopyNodeCommandDescription(new CopyMultipleCommand(treeModel._serializer), getCurrentSelection),
                    new DeleteNodeCommandDescription(new DeleteNodeCommand(treeModel._host, treeModel.OnNodeDeleted), getCurrentSelection)
                };
                // Unlike the group, the screen view model receives its parent in the constructor
                // as well as being added to it.
                var vm = new ScreenViewModel(model, treeModel._referenceManager, 
                    treeModel._libraryComponentsProvider, treeModel._host, commands, parent);
                parent.AddChildSetParent(vm);
                vm.PropertyChanged += treeModel.OnNodePropertyChanged;
                return vm;
            }

            /// <summary>
            /// The root builder ignores parent and does not attach the root anywhere; callers pass
            /// null.
            /// </summary>
            private static BaseTreeNodeViewModel CreateRootViewModel(BaseTreeNodeModel model, BaseTreeNodeViewModel parent, VizualizationTreeModel treeModel)
            {
                Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection = () => treeModel.SelectedNodeDescriptions;

                // The root is built without commands and gets them afterwards through
                // ReplaceCommands, because the lambdas below capture treeModel and selection.
                var vm = new RootTreeNodeViewModel(model, null);
                Action<BaseTreeNodeViewModel> addScreenNodeAction = (selected) =>
                {
                    var screenNode = VisualizationAdapter.ScreenFactory.CreateScreen(selected);
                    CreateViewModel(screenNode, selected, treeModel);
                };

                Func<BaseTreeNodeViewModel, BaseTreeNodeViewModel> copyGroupFunc = (selected) =>
                {
                    var seletecdGroup = getCurrentSelection().Cast<BaseTreeNodeViewModel>().First();

                    // The new group becomes a child of the first selected node, named by
                    // GenerateNameNode over the whole tree starting at _root.
                    return CreateViewModel(GroupModel.CreateModelWithParent(seletecdGroup.TreeNodeModel, 
                        BaseNodeCommand.GenerateNameNode(treeModel._root)), seletecdGroup, treeModel);
                };

                List<ICommandDescription> commands = new List<ICommandDescription>
                {
                    new AddGroupCommandDescription(new AddGroupCommand(treeModel._host, copyGroupFunc, addScreenNodeAction),getCurrentSelection),
                    new PasteNodeCommandDescription(new PasteNodeCommand(treeModel._serializer, treeModel.AddModelToTree), getCurrentSelection),
                };

                vm.ReplaceCommands(commands);
                return vm;
            }
        }

        /// <summary>
        /// Replaced in Deserialize; every lookup below starts from this node, so they all see the
        /// new tree afterwards.
        /// </summary>
        private RootTreeNodeViewModel _root;
        
        private IEnumerable<ICommandDescription> _toolbarCommands;

        private readonly CommonResources _commonResources;
        private readonly ILibraryComponentProvider _libraryComponentsProvider;
        private readonly IVisualizationEditorHost _host;
        private readonly ScreensFactory _factory;
        private readonly PersistencyModelSerializer _serializer;
        /// <summary>
        /// Not readonly because Deserialize disposes and recreates it.
        /// </summary>
        private VariablesReferencesManager _referenceManager;

        public VizualizationTreeModel(CommonResources commonResources,
            ILibraryComponentProvider libraryComponentsProvider,
            IVisualizationEditorHost host, ScreensFactory factory,
            PersistencyModelSerializer serializer)
        {
           
            _commonResources = commonResources ?? throw new ArgumentNullException(nameof(commonResources));
            _libraryComponentsProvider = libraryComponentsProvider ??
                                         throw new ArgumentNullException(nameof(libraryComponentsProvider));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _factory = factory ?? throw new ArgumentNullException(nameof(factory));
            _serializer = serializer ?? throw new ArgumentNullException(nameof(serializer));
            var treeModel = new RootTreeNodeModel(_commonResources);
           // The root is built first so that _root exists before the copy-paste service and
           // commands, which read it lazily.
           _root = (RootTreeNodeViewModel)TreeViewModelFactory.CreateViewModel(treeModel, null, this);

           // The service gets the selection as a delegate, so it always reads the current value of
           // SelectedNodeDescriptions.
           ScreenCopyPasteService = new ScreenCopyPasteService(() => SelectedNodeDescriptions, _serializer, AddModelToTree);

            // The path resolver gets this tree, so reference paths are resolved against whatever
            // _root holds at the time.
            _referenceManager = new VariablesReferencesManager(new VariableReferencePathResolver(this), host);

            CreateToolbarCommands();
        }

        /// <summary>
        /// selected tree nodes.
        /// </summary>
        public ICollection<ITreeNodeDescription> SelectedNodeDescriptions { get; set; }

        #region IVisualizationTree
        /// <summary>
        /// Finds the screen whose model holds the given control, by gathering every node model
        /// beneath the root and scanning the screens among them.
        /// </summary>
        internal ScreenTreeNodeModel FindScreenByControl(IControlElement control)
        {
            var nodeModels = new List<BaseTreeNodeModel>();
            Recursive(_root.TreeNodeModel, nodeModels);
            var screen = nodeModels.OfType<ScreenTreeNodeModel>()
                .FirstOrDefault(s => s.ScreenModel.ControlElements.Contains(control));

            // Collects children before the node itself (post-order); the order only affects which
            // screen wins if a control appears in more than one.
            void Recursive(BaseTreeNodeModel model, List<BaseTreeNodeModel> allNodes)
            {
                foreach (var child in model.Children)
                {
                    Recursive(child, allNodes);
                }
                allNodes.Add(model);
            }
            // When no screen holds the control an ArgumentException naming the control's title is
            // thrown instead of returning null.
            return screen ?? throw new ArgumentException($"No screen for {control.Title}");
        }

        /// <summary>
        /// A new list holding only the root is made on each access, so changes to the returned list
        /// are not kept.
        /// </summary>
        public BindingList<ITreeNodeDescription> TreeNodeDescriptions => new BindingList<ITreeNodeDescription>{_root};

        public IScreenCopyPasteService ScreenCopyPasteService { get; internal set; }

        public IEnumerable<ICommandDescription> GetToolbarCommands()
        {
            return _toolbarCommands;
        }
        
        public void LoadDefaultTree()
        {
            CreateDefaultModels();
            // Every screen in the tree is registered, which after CreateDefaultModels is the
            // single default screen.
            var screens = ScreenNodes.Cast<ScreenViewModel>();
            _referenceManager.AddScreensBindingInfo(screens);
        }

        public void ShowDefaultPage()
        {
        }

        public IEnumerable<IGraphicScreen> Screens => _root.GetVisualEditorModels().OfType<IGraphicScreen>();

        /// <summary>
        /// Pre-order walk from the root, so screens are listed in tree order, parents before
        /// children.
        /// </summary>
        public IEnumerable<ITreeNodeDescription> ScreenNodes => FlattenNodes(_root).OfType<ScreenViewModel>();
       
        IEnumerable<IScreenTreeNodeModel> IVisualizationRoot.ScreenNodes => 
            FlattenNodes(_root).OfType<ScreenViewModel>().Select(s =>s.TreeNodeModel).Cast<IScreenTreeNodeModel>();

        /// <summary>
        /// The start screen is the first visual editor model in root order; with no models First()
        /// throws InvalidOperationException.
        /// </summary>
        public Guid GetStartScreen()
        {
            return GetVisualEditorModels().First().UniqueId;
        }

        public IEnumerable<IScreenDocument> GetVisualEditorModels()
        {
            return _root.GetVisualEditorModels();
        }

        /// <summary>
        /// Serialize only the root models
        /// </summary>
        /// <returns></returns>
        public IEnumerable<byte> Serialize()
        {
            
            // Only direct children of the root whose model is a GroupModel are serialized; their
            // subtrees go with them through the serializer.
            var nodesModel = (_root.Children.OfType<BaseTreeNodeViewModel>()).Select(vm => vm.TreeNodeModel).OfType<GroupModel>();
            var memOut = _serializer.Serialize(nodesModel);
            // The returned stream is rewound before copying because CopyTo reads from the current
            // position; without it the result could be empty.
            memOut.Position = 0;
            var mem = new MemoryStream();
            memOut.CopyTo(mem);
            return mem.ToArray();

        }

        /// <summary>
        /// construct the tree for the deserialized groups
        /// </summary>
        /// <param name="data"></param>
        /// <param name="surrogateSelector"></param>
        public void Deserialize(IEnumerable<byte> data, ISurrogateSelector surrogateSelector)
        {
            // The bytes are written into a fresh stream, which is then rewound so the serializer
            // reads from the start.
            var memStream = new MemoryStream();
            memStream.Write(data.ToArray(), 0, data.Count());
            memStream.Position = 0;

            var loadedGroups = _serializer.DeserializeGroups(memStream);

            // A new root model is built and the loaded groups are attached to it, so nothing of
            // the previous tree is reused.
            var treeModel = new RootTreeNodeModel(VisualizationAdapter.CommonResources);
            foreach (var group in loadedGroups)
            {
                treeModel.AddChildSetParent(group);
            }
            // The old manager is disposed before a new one is made, because its resolver and
            // bindings point at the tree that is being replaced; the new view models use the new one.
            _referenceManager.Dispose();
            _referenceManager = new VariablesReferencesManager(new VariableReferencePathResolver(this), _host);

            // The factory creates only the root view model; InitializeViewModels then walks the
            // model tree and creates view models for every descendant.
            _root = (RootTreeNodeViewModel)TreeViewModelFactory.CreateViewModel(treeModel, null, this);
            InitializeViewModels(treeModel, _root);

            // Toolbar commands and the copy-paste service are recreated so they point at the new
            // tree state.
            CreateToolbarCommands();
            ScreenCopyPasteService = new ScreenCopyPasteService(() => SelectedNodeDescriptions, _serializer, AddModelToTree);

            // References are then rebuilt from the controls of the loaded screens.
            RestoreVariableReferences();
        }
        
        #endregion

        /// <summary>
        /// Gathers the control elements of every screen under the current root and registers their
        /// bindings in one call.
        /// </summary>
        private void RestoreVariableReferences()
        {
            var allControls = Screens.SelectMany(s => s.GetControlElements());

            _referenceManager.AddControlsBindingInfo(allControls);
        }
        
        private void CreateToolbarCommands()
        {
            // Toolbar commands read the selection only when executed, like the node commands, so
            // one list serves any selection.
            Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection = () => SelectedNodeDescriptions;
            Action<BaseTreeNodeViewModel> addScreenNodeAction = (selected) =>
            {
                // Unlike the root and group node commands, the toolbar creates screens with the
                // injected factory and places them under the argument passed in.
                var screenNode = _factory.CreateScreen(selected);
                TreeViewModelFactory.CreateViewModel(screenNode, selected, this);
            };
            Func<BaseTreeNodeViewModel, BaseTreeNodeViewModel> copyGroupFunc = (selected) =>
            {
                // The new group is placed under the first selected node, named uniquely within the
                // tree from _root.
                var seletecdGroup = getCurrentSelection().Cast<BaseTreeNodeViewModel>().First();

                return TreeViewModelFactory.CreateViewModel(GroupModel.CreateModelWithParent(seletecdGroup.TreeNodeModel, 
                    BaseNodeCommand.GenerateNameNode(_root)), seletecdGroup, this);
            };
            
            _toolbarCommands = new List<ICommandDescription>
            {
                new AddScreenCommandDescription(new AddScreenCommand(_host,addScreenNodeAction), getCurrentSelection),
                new AddGroupCommandDescription(new AddGroupCommand(_host, copyGroupFunc, addScreenNodeAction),getCurrentSelection),
                new DeleteNodeCommandDescription(new DeleteNodeCommand(_host, OnNodeDeleted), getCurrentSelection)
            };
        }

        /// <summary>
        /// Runs after a delete; the deleted nodes are still the current selection, so it works from
        /// SelectedNodeDescriptions.
        /// </summary>
        private void OnNodeDeleted()
        {
            // Materialized with ToList so the walk runs once and both steps below see the same
            // nodes.
            var allNodes = FlattenNodes(SelectedNodeDescriptions).ToList();

            // Unsubscribing stops renames of detached nodes from reaching the reference manager.
            allNodes.ForEach(n => n.PropertyChanged -= OnNodePropertyChanged);
             _referenceManager.RemoveScreensBindingInfo(allNodes.OfType<ScreenViewModel>());
            // The selection is reset to an empty list, so later commands see no selected nodes
            // rather than the deleted ones.
            SelectedNodeDescriptions = new List<ITreeNodeDescription>(0);
        }

        /// <summary>
        /// Create default models: a single group with a single screen.
        /// </summary>
        private void CreateDefaultModels()
        {
            // The group is named from the root's prefix plus 1, so a prefix P gives the name P1;
            // its view model is attached to _root by the factory.
            var groupModel = TreeViewModelFactory.CreateViewModel(GroupModel.CreateModelWithParent(
                _root.TreeNodeModel, $"{_root.ChildrenPrefix}1"), _root, this);
            // One screen is created under the new group and its view model attached there.
            TreeViewModelFactory.CreateViewModel(_factory.CreateScreen(groupModel), groupModel, this);
        }

        /// <summary>
        /// Depth-first: each child view model is created and attached before its own children are
        /// visited, so parents always exist when children attach.
        /// </summary>
        private void InitializeViewModels(BaseTreeNodeModel model, BaseTreeNodeViewModel vm)
        {
            foreach (var child in model.Children)
            {
                var childVm = TreeViewModelFactory.CreateViewModel(child, vm, this);
                InitializeViewModels(child, childVm);
            }
        }

        /// <summary>
        /// Only changes of Text matter; all other properties are ignored.
        /// </summary>
        private void OnNodePropertyChanged(object sender,PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(BaseTreeNodeViewModel.Text))
            {
                // The sender's whole subtree is walked, so renaming a group refreshes every screen
                // beneath it, and renaming a screen refreshes that screen.
                var screens = FlattenNodes((ITreeNodeDescription)sender).OfType<ScreenViewModel>();
                _referenceManager.UpdateScreensBindingInfo(screens);
            }
        }

        /// <summary>
        /// Lazy pre-order walk: the node first, then each child's subtree in order; nothing runs
        /// until the result is enumerated.
        /// </summary>
        private IEnumerable<ITreeNodeDescription> FlattenNodes(ITreeNodeDescription node)
        {
            yield return node;

            foreach (var child in node.Children)
            {
                foreach (var flattenChild in FlattenNodes(child))
                {
                    yield return flattenChild;
                }
            }
        }

        /// <summary>
        /// Same pre-order walk over several start nodes, one after another; a node reachable from
        /// two start nodes is yielded twice.
        /// </summary>
        private IEnumerable<ITreeNodeDescription> FlattenNodes(IEnumerable<ITreeNodeDescription> nodes)
        {
            foreach (var node in nodes)
            {
                yield return node;

                foreach (var child in node.Children)
                {
                    foreach (var flattenChild in FlattenNodes(child))
                    {
                        yield return flattenChild;
                    }

                }
            }
        }

        /// <summary>
        /// The model and all of its descendants get view models here; the whole pasted subtree
        /// is walked.
        /// </summary>
        private void AddModelToTree(BaseTreeNodeModel model,BaseTreeNodeViewModel parent)
        {
            // adds the node to the tree
            var viewmodel = TreeViewModelFactory.CreateViewModel(model, parent, this);

            // add the model children
            InitializeViewModels(model, viewmodel);

            // Screens inside the pasted subtree are registered once all their view models exist,
            // then the project is marked modified.
            var screens = FlattenNodes(viewmodel).OfType<ScreenViewModel>().ToList();
            _referenceManager.AddScreensBindingInfo(screens);
            _host.SetModifiedProject();
        }

        /// <summary>
        /// Only the reference manager is released; view models and their event subscriptions are
        /// left as they are.
        /// </summary>
        public void Dispose()
        {
            _referenceManager.Dispose();
        }

        /// <summary>
        /// Looks up a screen by its full name with a pre-order walk; the first match wins.
        /// </summary>
        public IGraphicScreen GetScreenByFullName(string screenName)
        {
            var screenRM = FlattenNodes(_root).OfType<ScreenViewModel>().FirstOrDefault(s => s.TreeNodeModel.FullName == screenName);
            // ArgumentException is thrown when no screen has that name or when its editor model is
            // not an IGraphicScreen.
            return screenRM?.GetVisualEditorModel as IGraphicScreen
                   ?? throw new ArgumentException($"{screenName} not found");
        }

        public string GetScreenNameById(Guid id)
        {
            // Matches by the unique id of the screen's editor model and returns the full name of
            // the first match, throwing ArgumentException when none matches.
            var screenRM =  FlattenNodes(_root).OfType<ScreenViewModel>().FirstOrDefault(s => s.GetVisualEditorModel.UniqueId == id);
            return screenRM?.TreeNodeModel.FullName ?? throw new ArgumentException($"{id} not found");
        }
    }
}
