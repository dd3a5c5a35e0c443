using CommandProcessor;

namespace VisualizationContext.Messages.Events
{
    /// <summary>
    /// The added node travels with its parent id so a receiver can place it without looking the
    /// parent up.
    /// </summary>
    public sealed class TreeNodeAdded(NodeDescription addingNode, Guid parentUniqueId) : Event
    {
        public NodeDescription AddingNode { get; } = addingNode;
        public Guid ParentUniqueId { get; } = parentUniqueId;
    }

    /// <summary>
    /// Guid.Empty as the parent marks a root node.
    /// </summary>
    public sealed class TreeNodeRemoved : Event
    {
        /// <summary>
        /// The constructor is private, so FromParent is the only way to create this event.
        /// </summary>
        private TreeNodeRemoved(Guid removingTreeNodeUniqueId, Guid parentUniqueId)
        {
            RemovingTreeNodeUniqueId = removingTreeNodeUniqueId;
            ParentUniqueId = parentUniqueId;
        }

        public static TreeNodeRemoved FromParent(Guid removingTreeNodeUniqueId, Guid parentUniqueId) =>
            new TreeNodeRemoved(removingTreeNodeUniqueId, parentUniqueId);

        public Guid RemovingTreeNodeUniqueId { get; }
        public Guid ParentUniqueId { get; }
    }

    public sealed class TitleChangedEvent(Guid elementId, string title) : Event
    {
        public Guid ElementId { get; } = elementId;
        public string Title { get; } = title;
    }

    /// <summary>
    /// The project changed; the user program is rebuilt only when UserProgramHasBeenChanged.
    /// </summary>
    public sealed class VisualizationModifiedEvent(bool userProgramHasBeenChanged) : Event
    {
        public bool UserProgramHasBeenChanged { get; } = userProgramHasBeenChanged;
    }

    public sealed class ElementSelectedEvent(Guid elementUniqueId, string title, object elementProperty, Guid documentUniqueId) : Event
    {
        public Guid ElementUniqueId { get; } = elementUniqueId;
        public string Title { get; } = title;
        /// <summary>
        /// Typed as object. Receivers must cast it to the element's property type.
        /// </summary>
        public object ElementProperty { get; } = elementProperty;
        public Guid DocumentUniqueId { get; } = documentUniqueId;
    }

    public sealed class EditorScaleChangedEvent(float scaleValue, Guid documentUniqueId) : Event
    {
        public float ScaleValue { get; } = scaleValue;
        public Guid DocumentUniqueId { get; } = documentUniqueId;
    }

    public sealed class AvailabilityOfChangeHistoryToUndoEvent(bool isAvailable, Guid documentUniqueId) : Event
    {
        /// <summary>
        /// Sent per document. A receiver must match DocumentUniqueId before it enables undo.
        /// </summary>
        public bool IsAvailable { get; } = isAvailable;
        public Guid DocumentUniqueId { get; } = documentUniqueId;
    }

    public sealed class AvailabilityOfChangeHistoryToRedoEvent(bool isAvailable, Guid documentUniqueId) : Event
    {
        /// <summary>
        /// Sent per document, like the undo event.
        /// </summary>
        public bool IsAvailable { get; } = isAvailable;
        public Guid DocumentUniqueId { get; } = documentUniqueId;
    }

    /// <summary>
    /// Only linking carries the path and direction. Unlinking names just the variable and target
    /// ids.
    /// </summary>
    public sealed class VariableLinkedEvent(Guid variableUniqueId, Guid targetUniqueId, TargetPath targetPath, VariableBindingDirection direction) : Event
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public Guid TargetUniqueId { get; } = targetUniqueId;
        public TargetPath TargetPath { get; } = targetPath;
        public VariableBindingDirection Direction { get; } = direction;
    }

    public sealed class VariableUnlinkedEvent(Guid variableUniqueId, Guid targetUniqueId) : Event
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public Guid TargetUniqueId { get; } = targetUniqueId;
    }

    /// <summary>
    /// Reports a new direction for an existing link without unlinking and linking again.
    /// </summary>
    public sealed class VariableReferenceActionChangedEvent(Guid variableUniqueId, VariableBindingDirection direction, Guid targetUniqueId) : Event
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public VariableBindingDirection Direction { get; } = direction;
        public Guid TargetUniqueId { get; } = targetUniqueId;
    }

    /// <summary>
    /// The links of a loaded project, for the host to bind again.
    /// </summary>
    public sealed class VariableLinksDeserializedEvent(IEnumerable<VariableLink> variableLinks) : Event
    {
        /// <summary>
        /// Held as passed. A lazy sequence is enumerated again on each read.
        /// </summary>
        public IEnumerable<VariableLink> VariableLinks { get; } = variableLinks;
    }

    public sealed class ElementPropertyPathChangedEvent(Guid targetUniqueId, TargetPath targetPath) : Event
    {
        public Guid TargetUniqueId { get; } = targetUniqueId;
        public TargetPath TargetPath { get; } = targetPath;
    }
}
