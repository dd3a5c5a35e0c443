/*
 * Holds the screen loops of a project: each Loop pairs a name and description with the diagram its
 * screens and transition connectors are drawn on. VisualizationTree keeps them as view models in
 * one LoopsViewModel that holds a LoopViewModel per loop, each holding a ScreenViewModel per
 * screen, and offers toolbar commands to add loops and screens and to delete screens. A binary
 * project is written as a serialization service object followed by the data that service writes.
 * Reading takes that first object and lets it read the rest and rebuild the tree through AddLoops.
 */
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Nevron.Diagram;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.Visualization.Elements.Elements.Transitions;
using Jalmenex.Visualization.Helper;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Entities
{
    /// <summary>
    /// A group of screens ("loop") and the diagram that shows them with their transitions.
    /// </summary>
    [Serializable]
    public sealed class Loop
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public NDrawingDocument Document { get; }

        public Loop(string name, NDrawingDocument document)
        {
            Name = name;
            Document = document;
        }

        /// <summary>
        /// Only active-layer nodes that are ScreenBaseShape go into the snapshot; the document's
        /// UniqueId is kept so FromSnapshot can give the new document the same id.
        /// </summary>
        internal LoopSnapshot CreateSnapshot()
            => new(Name, Description, Document.UniqueId,
                Document.ActiveLayer.Nodes.OfType<ScreenBaseShape>().Select(item => item.CreateSnapshot()));

        /// <summary>
        /// The loop's screens come back as screenshot shapes, their transitions' connectors with them.
        /// </summary>
        internal static Loop FromSnapshot(LoopSnapshot snapshot, IVisualizationFacade visualizationFacade, ControlElementFactory controlElementFactory)
        {
            var document = new NDrawingDocument { UniqueId = snapshot.DocumentUId };
            var loop = new Loop(snapshot.Name, document) { Description = snapshot.Description };
            // Every screen shape is built and placed on the layer before any connector is added;
            // transitions whose Connector is still null are skipped.
            var shapes = snapshot.Screens.Select(item => ScreenshotShape.FromSnapshot(item, visualizationFacade, controlElementFactory)).ToList();
            shapes.ForEach(document.ActiveLayer.AddChild);
            // The cast throws InvalidCastException if a restored shape's ScreenProperty is not a
            // ScreenShapeProperty.
            foreach (var transition in shapes.SelectMany(item => ((ScreenShapeProperty)item.ScreenProperty).Transitions.GetTransitions()))
                if (transition.Connector is not null)
                    document.ActiveLayer.AddChild(transition.Connector);
            return loop;
        }
    }

    /// <summary>
    /// A named object of the binary project data.
    /// </summary>
    [Serializable]
    public sealed class SerializationSection
    {
        /// <summary>
        /// Data is kept as object; readers of the current format keep only sections whose Data is a
        /// Loop.
        /// </summary>
        public SerializationSection(object data, string name)
        {
            Data = data;
            Name = name;
        }

        public object Data { get; }

        public string Name { get; }
    }

    /// <summary>
    /// Tree nodes implementing this are the only ones SerializationVer1Service.Serialize writes,
    /// one section per node.
    /// </summary>
    internal interface ISerializationSectionFactory
    {
        SerializationSection CreateSerializationSection();
    }

    /// <summary>
    /// The screens tree of a Series200 device: loops holding screens. It makes the view models of
    /// the loops and screens and keeps the binary format of the project data.
    /// </summary>
    public sealed class VisualizationTree : IVisualizationTree
    {
        private readonly IVisualizationFacade _visualizationFacade;
        private readonly IScreenCopyPasteService _screenCopyPasteService;

        public VisualizationTree(IVisualizationFacade visualizationFacade, IScreenCopyPasteService screenCopyPasteService)
        {
            _visualizationFacade = visualizationFacade;
            _screenCopyPasteService = screenCopyPasteService;
        }

        public ICollection<ITreeNodeDescription> SelectedNodeDescriptions { get; set; } = new List<ITreeNodeDescription>();

        public BindingList<ITreeNodeDescription> TreeNodeDescriptions { get; } = new();

        public List<ICommandDescription> ToolbarCommands { get; } = new();

        /// <summary>
        /// Collects the device of every ScreenViewModel that GetAllTreeNodeDescriptions returns,
        /// across all loops.
        /// </summary>
        internal IEnumerable<ScreenDevice> ScreenDevices
            => TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().Select(item => item.ScreenDevice);

        /// <summary>
        /// Adding a loop, adding a screen to the selected loop (or the selected screen's loop), and
        /// deleting the selected screens.
        /// </summary>
        public IEnumerable<ICommandDescription> GetToolbarCommands()
        {
            // Adding a loop needs a LoopsViewModel at the top level; deleting needs a non-empty
            // selection made only of screens, so a mixed selection disables it.
            yield return new TreeCommand(Resources.AddLoop, Resources.Group_16, AddLoop, () => TreeNodeDescriptions.OfType<LoopsViewModel>().Any());
            yield return new TreeCommand(Resources.NoName, Resources.ScreenAdd_16, AddScreen, () => SelectedLoop() != null);
            yield return new TreeCommand(string.Empty, Resources.ScreenDel_16, DeleteScreens,
                () => SelectedNodeDescriptions.Count > 0 && SelectedNodeDescriptions.All(item => item is ScreenViewModel));
        }

        /// <summary>
        /// Takes the first selected node that is a loop or whose parent is a loop, in selection
        /// order; with none it falls back to the first loop in the tree. So adding a screen stays
        /// enabled whenever any loop exists, even with nothing selected.
        /// </summary>
        private LoopViewModel SelectedLoop()
            => SelectedNodeDescriptions.Select(item => item as LoopViewModel ?? item.Parent as LoopViewModel).FirstOrDefault(item => item != null)
               ?? TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<LoopViewModel>().FirstOrDefault();

        /// <summary>
        /// The targets are not used; the loop goes into the first top-level LoopsViewModel, which
        /// the command's enabled check guarantees exists.
        /// </summary>
        private void AddLoop(IEnumerable<ITreeNodeDescription> targets)
        {
            var loops = TreeNodeDescriptions.OfType<LoopsViewModel>().First();
            loops.Children.Add(CreateLoopViewModel(new Loop(Resources.AddNewLoop, new NDrawingDocument()), loops));
            _visualizationFacade.Host.SetModifiedProject();
        }

        /// <summary>
        /// The screen goes to SelectedLoop rather than to the targets, and nothing happens when no
        /// loop exists.
        /// </summary>
        private void AddScreen(IEnumerable<ITreeNodeDescription> targets)
        {
            var loop = SelectedLoop();
            if (loop == null) return;
            var screen = new Factories.ScreenDeviceFactory(_visualizationFacade.Host).CreateNewDevice(Resources.NoName);
            var shape = new ScreenshotShapeFactory(_visualizationFacade).Create(screen);
            loop.Children.Add(CreateScreenViewModel(screen, shape, loop));
            _visualizationFacade.Host.SetModifiedProject();
        }

        private void DeleteScreens(IEnumerable<ITreeNodeDescription> targets)
        {
            // The targets are copied with ToList because removing a screen changes its loop's
            // children while the loop below runs.
            foreach (var screen in targets.OfType<ScreenViewModel>().ToList())
                ((LoopViewModel)screen.Parent).RemoveScreenViewModel(screen);
            _visualizationFacade.Host.SetModifiedProject();
        }

        /// <summary>
        /// A toolbar command of the tree: it acts on the selected nodes.
        /// </summary>
        private sealed class TreeCommand : ICommandDescription, ITreeNodeCommand
        {
            private readonly Action<IEnumerable<ITreeNodeDescription>> _action;

            public TreeCommand(string text, System.Drawing.Image image, Action<IEnumerable<ITreeNodeDescription>> action, Func<bool> canExecute)
            {
                Text = text;
                Image = image;
                _action = action;
                CanExecuteFunc = canExecute;
            }

            public string Text { get; }
            public string Description => Text;
            public System.Drawing.Image Image { get; }
            public ITreeNodeCommand Command => this;
            public Func<bool> CanExecuteFunc { get; }

            /// <summary>
            /// The targets are fetched each time the command runs, not when it is built, so they
            /// reflect the selection at that moment.
            /// </summary>
            public void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets) => _action(getTargets());
        }

        /// <summary>
        /// A new project: one loop, empty.
        /// </summary>
        public void LoadDefaultTree()
        {
            // Any existing tree is dropped; unlike the toolbar commands this does not mark the
            // project modified.
            TreeNodeDescriptions.Clear();
            var loops = new LoopsViewModel(Enumerable.Empty<ICommandDescription>(), EmptyTreeNodeCommand.Instance);
            loops.Children.Add(CreateLoopViewModel(new Loop(Resources.String23, new NDrawingDocument()), loops));
            TreeNodeDescriptions.Add(loops);
        }

        /// <summary>
        /// Stream layout: the SerializationVer1Service object first, then whatever that service
        /// writes (the sections array). Deserialize relies on this order, reading the first object
        /// as the service.
        /// </summary>
        public IEnumerable<byte> Serialize()
        {
            using var stream = new MemoryStream();
            var formatter = new BinaryFormatter();
            var service = new SerializationVer1Service();
            formatter.Serialize(stream, service);
            service.Serialize(formatter, stream, this);
            return stream.ToArray();
        }

        public void Deserialize(IEnumerable<byte> data, ISurrogateSelector surrogateSelector)
        {
            using var stream = new MemoryStream(data.ToArray());
            // The surrogate selector comes from the caller, and the binder is
            // ProjectSerializationBinder; the first object read must cast to
            // BaseSerializationService or the cast throws.
            var formatter = new BinaryFormatter { SurrogateSelector = surrogateSelector, Binder = new Infrastructure.Details.Serialization.ProjectSerializationBinder() };
            ((BaseSerializationService)formatter.Deserialize(stream)).Deserialize(formatter, stream, this);
        }

        public void ShowDefaultPage()
        {
        }

        internal LoopViewModel CreateLoopViewModel(Loop loop, ITreeNodeDescription parent) => new(loop, parent);

        internal ScreenViewModel CreateScreenViewModel(ScreenDevice screen, ScreenBaseShape shape, LoopViewModel loopViewModel)
            => new(shape, loopViewModel, new OpenScreenEditorCommand(_visualizationFacade.Host));

        /// <summary>
        /// Adds the screens to the loop's diagram and tree, then draws their transitions.
        /// </summary>
        internal void AddScreens(LoopViewModel loop, IEnumerable<(ScreenBaseShape ScreenBaseShape, IEnumerable<TransitionToScreen> TransitionToScreen)> screens)
        {
            // The input is read once into a list. Every screen view model is added before any
            // transition, so a TransitionsChanged raised by AddTransition for a transition with a
            // target screen comes only once the whole batch is in the loop.
            var list = screens.ToList();
            foreach (var (shape, _) in list)
                loop.Children.Add(CreateScreenViewModel(shape.ScreenProperty.Screen, shape, loop));
            foreach (var (shape, transitions) in list)
                foreach (var transition in transitions)
                    ((ScreenShapeProperty)shape.ScreenProperty).Transitions.AddTransition(transition);
        }

        /// <summary>
        /// How the loops are written in a binary project: the service object comes first and
        /// reads the rest.
        /// </summary>
        [Serializable]
        public abstract class BaseSerializationService
        {
            internal abstract void Serialize(BinaryFormatter formatter, Stream stream, VisualizationTree tree);

            internal abstract void Deserialize(BinaryFormatter formatter, Stream stream, VisualizationTree tree);

            /// <summary>
            /// Replaces the whole tree. View models are added with silent set to true, and the
            /// finished LoopsViewModel is attached to TreeNodeDescriptions only at the end, as its
            /// single entry. Each loop's screen view models are built from the shapes
            /// GetScreenShapes returns.
            /// </summary>
            protected static void AddLoops(VisualizationTree tree, IEnumerable<Loop> loops)
            {
                tree.TreeNodeDescriptions.Clear();
                var loopsViewModel = new LoopsViewModel(Enumerable.Empty<ICommandDescription>(), EmptyTreeNodeCommand.Instance);
                foreach (var loop in loops)
                {
                    var viewModel = tree.CreateLoopViewModel(loop, loopsViewModel);
                    viewModel.Children.AddRange(viewModel.GetScreenShapes()
                        .Select(shape => tree.CreateScreenViewModel(shape.ScreenProperty.Screen, shape, viewModel)), silent: true);
                    loopsViewModel.Children.Add(viewModel, silent: true);
                }
                tree.TreeNodeDescriptions.Add(loopsViewModel);
            }
        }

        /// <summary>
        /// The current format: the count of sections, then one section a loop.
        /// </summary>
        [Serializable]
        public sealed class SerializationVer1Service : BaseSerializationService
        {
            internal override void Serialize(BinaryFormatter formatter, Stream stream, VisualizationTree tree)
            {
                // Example: a tree with two loop view models that implement
                // ISerializationSectionFactory gives an array of two sections; nodes that don't
                // implement it add nothing.
                var sections = tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<ISerializationSectionFactory>()
                    .Select(item => item.CreateSerializationSection()).ToArray();
                formatter.Serialize(stream, sections);
            }

            internal override void Deserialize(BinaryFormatter formatter, Stream stream, VisualizationTree tree)
                => AddLoops(tree, ((SerializationSection[])formatter.Deserialize(stream)).Select(item => item.Data).OfType<Loop>());
        }

        /// <summary>
        /// Projects written before the service object: the loops alone.
        /// </summary>
        public sealed class OldSerializationService : BaseSerializationService
        {
            /// <summary>
            /// A single shared instance; only reading is supported, since
            /// VisualizationTree.Serialize writes the Ver1 format.
            /// </summary>
            public static OldSerializationService Instance { get; } = new();

            internal override void Serialize(BinaryFormatter formatter, Stream stream, VisualizationTree tree)
                => throw new NotSupportedException();

            /// <summary>
            /// The loops are materialized with ToList before AddLoops clears and rebuilds the tree.
            /// </summary>
            internal override void Deserialize(BinaryFormatter formatter, Stream stream, VisualizationTree tree)
                => AddLoops(tree, ((IEnumerable<Loop>)formatter.Deserialize(stream)).ToList());
        }
    }
}
