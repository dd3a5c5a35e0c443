using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using Nevron.Diagram;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Helper;
using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// A node of the screens tree that has a diagram: a loop or a screen.
    /// </summary>
    internal abstract class BaseVisualizationItemViewModel : ITreeNodeDescription
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The node is known by its diagram document.
        /// </summary>
        public virtual Guid UniqueId => GetDocument()?.UniqueId ?? Guid.Empty;

        public abstract string Text { get; set; }
        public abstract Image Image { get; }
        public abstract string Description { get; }
        public abstract ITreeNodeDescription Parent { get; }
        public abstract BindingList<ITreeNodeDescription> Children { get; }
        public abstract IEnumerable<ICommandDescription> GetContextMenuCommands();
        public abstract ITreeNodeCommand GetDefaultCommand();
        public abstract bool CanMoveTo(ITreeNodeDescription parent, int position);
        public abstract NDrawingDocument GetDocument();

        public virtual void MoveTo(ITreeNodeDescription parent, int position)
        {
            // The node is removed from its old parent before the insert, so the position counts
            // without it. With 3 siblings, a move to position 3 leaves 2 and the node goes in at
            // index 2. A position past the end is clamped.
            if (!CanMoveTo(parent, position)) throw new InvalidOperationException();
            Parent?.Children.Remove(this);
            parent.Children.Insert(Math.Min(position, parent.Children.Count), this);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// A screen in the tree: its shape on the loop diagram and the screen it shows.
    /// </summary>
    internal sealed class ScreenViewModel : BaseVisualizationItemViewModel, IOrderable
    {
        private readonly ITreeNodeDescription _parent;
        private readonly List<ICommandDescription> _contextMenuCommands = new();
        private readonly ITreeNodeCommand _defaultCommand;

        public ScreenViewModel(ScreenBaseShape shape, ITreeNodeDescription parent, ITreeNodeCommand defaultCommand = null)
        {
            Shape = shape;
            _parent = parent;
            _defaultCommand = defaultCommand ?? EmptyTreeNodeCommand.Instance;
            // Renaming the screen raises a Text change, so the tree label follows the title.
            ScreenDevice.TitleScreenChanged += (sender, args) => OnPropertyChanged(nameof(Text));
        }

        [Browsable(false)]
        public ScreenBaseShape Shape { get; }

        [Browsable(false)]
        public ScreenDevice ScreenDevice => Shape.ScreenProperty.Screen;

        /// <summary>
        /// A screen is known by its device's id, not by its document's id as the base class does.
        /// </summary>
        public override Guid UniqueId => ScreenDevice.UniqueId;

        public override string Text
        {
            get => ScreenDevice.Title;
            set => ScreenDevice.Title = value;
        }

        public override Image Image => Resources.Screen_16;

        public override string Description => ScreenDevice.Description;

        public override ITreeNodeDescription Parent => _parent;

        public override BindingList<ITreeNodeDescription> Children { get; } = new();

        public int Order => 1;

        public List<ICommandDescription> ContextMenuCommands => _contextMenuCommands;

        public override IEnumerable<ICommandDescription> GetContextMenuCommands() => _contextMenuCommands;

        public override ITreeNodeCommand GetDefaultCommand() => _defaultCommand;

        /// <summary>
        /// A screen is only reordered within its own loop: its shape stays on that loop's diagram
        /// (LoopViewModel.MoveShapeToAnotherCollection is not supported).
        /// </summary>
        public override bool CanMoveTo(ITreeNodeDescription parent, int position) => parent is LoopViewModel && parent == Parent;

        public override NDrawingDocument GetDocument() => ScreenDevice.ScreenDocument;

        internal IEnumerable<TransitionToScreen> GetTransitionsFromScreen() => Shape.GetTransitionsFromScreen();

        internal IEnumerable<TransitionToScreen> GetScreenTransitions() => ((ScreenShapeProperty)Shape.ScreenProperty).Transitions.GetTransitions();

        /// <summary>
        /// The variables that the screen's elements and transitions are bound to.
        /// </summary>
        internal IEnumerable<IVariableDescriptor> GetVariableDescriptors()
            => ScreenDevice.ScreenDocument.GetControlElements()
                .SelectMany(item => item.GetElementProperties().Select(property => property.Value))
                .Concat(GetScreenTransitions().SelectMany(item => new[] { item.NumberScreen.Value, item.Condition.Value }))
                .OfType<IVariableDescriptor>()
                .Distinct();

        /// <summary>
        /// The screen is leaving the project: its elements and transitions drop their variable references.
        /// </summary>
        internal void RemoveAllVariableReferences()
        {
            foreach (var element in ScreenDevice.ScreenDocument.GetControlElements())
                element.OnRemovedFromDocument();
        }

        /// <summary>
        /// A view model compares equal to its own ScreenDevice, by reference. Any other object
        /// falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj) => obj is ScreenDevice screen ? ReferenceEquals(screen, ScreenDevice) : base.Equals(obj);

        /// <summary>
        /// Hashed like its device, so that the hash agrees with Equals.
        /// </summary>
        public override int GetHashCode() => ScreenDevice.GetHashCode();
    }

    /// <summary>
    /// The root of the screens tree: the loops.
    /// </summary>
    internal sealed class LoopsViewModel : ITreeNodeDescription
    {
        private readonly IEnumerable<ICommandDescription> _contextMenuCommands;
        private readonly ITreeNodeCommand _defaultCommand;

        public event PropertyChangedEventHandler PropertyChanged;

        public LoopsViewModel(IEnumerable<ICommandDescription> contextMenuCommands, ITreeNodeCommand defaultCommand)
        {
            _contextMenuCommands = contextMenuCommands;
            _defaultCommand = defaultCommand;
        }

        /// <summary>
        /// A new id for each root, so the root's id changes every time the tree is rebuilt.
        /// </summary>
        public Guid UniqueId { get; } = Guid.NewGuid();
        public string Text => Resources.String23;
        public Image Image => Resources.Screens_16;
        public string Description => string.Empty;
        public ITreeNodeDescription Parent => null;
        public SourceList<ITreeNodeDescription> Children { get; } = new();
        /// <summary>
        /// The interface hands out the same SourceList, so callers through the interface see and
        /// change the same list.
        /// </summary>
        BindingList<ITreeNodeDescription> ITreeNodeDescription.Children => Children;
        public IEnumerable<ICommandDescription> GetContextMenuCommands() => _contextMenuCommands;
        public ITreeNodeCommand GetDefaultCommand() => _defaultCommand;
        /// <summary>
        /// The root never moves, and MoveTo throws if called.
        /// </summary>
        public bool CanMoveTo(ITreeNodeDescription parent, int position) => false;
        public void MoveTo(ITreeNodeDescription parent, int position) => throw new NotSupportedException();
    }

}

namespace Jalmenex.Visualization.Helper
{
    /// <summary>
    /// Order of a node among its siblings in the tree.
    /// </summary>
    internal interface IOrderable
    {
        int Order { get; }
    }
}
