using Nevron.Diagram;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Jalmenex.General;
using Jalmenex.Visualization.Domain.Events;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Elements.Transitions;

namespace Jalmenex.Visualization;

/// <summary>
/// Transition from a screen to another: the target (a screen, or a variable holding its number),
/// the condition (a device button, or a variable) and the connector drawn on the loop's diagram.
/// </summary>
[Serializable]
public sealed class TransitionToScreen : IVariableDescriptorContainer
{
    private PropertyValue _numberScreen;
    private PropertyValue _condition;

    public Guid UniqueId { get; private set; } = Guid.NewGuid();

    public TypeEvents EventType { get; set; }

    public TransitionDirection Direction { get; set; }

    /// <summary>
    /// The connector group on the loop's diagram; null until the transition is drawn.
    /// </summary>
    public NShape Connector { get; set; }

    public ListTransitions ParentListTransitions { get; internal set; }

    internal PropertyValue NumberScreen => _numberScreen;

    internal PropertyValue Condition => _condition;

    public TransitionToScreen(object numberScreen, object condition, TypeEvents eventType, TransitionDirection direction)
    {
        _numberScreen = new PropertyValue(string.Empty, VariableType.Object) { Value = numberScreen };
        _condition = new PropertyValue(string.Empty, VariableType.Object) { Value = condition };
        EventType = eventType;
        Direction = direction;
    }

    /// <summary>
    /// A transition restored from its snapshot. The target screen and a variable condition are
    /// known only by their ids here; they are set when the ScreenDeviceDiscoveredEvent and the
    /// VariableReferenceNotResolvedEvent are handled.
    /// </summary>
    internal TransitionToScreen(TransitionToScreenSnapshot snapshot, ListTransitions parentListTransitions)
        : this(ScreenDevice.Empty, snapshot.ConditionValue, snapshot.EventType, snapshot.Direction)
    {
        UniqueId = snapshot.UniqueId;
        ParentListTransitions = parentListTransitions;
        if (snapshot.DestinationScreen != Guid.Empty)
            DomainEvents.Raise(new ScreenDeviceDiscoveredEvent(snapshot.DestinationScreen,
                typeof(TransitionToScreen).GetFieldHandle(nameof(_numberScreen)), this));
        if (snapshot.ConditionValue is Guid variableUId)
        {
            _condition.Value = null;
            DomainEvents.Raise(new VariableReferenceNotResolvedEvent(variableUId, p => p._value, _condition, null));
        }
    }

    internal TransitionToScreenSnapshot CreateSnapshot()
        => new(UniqueId, EventType, CreateConnectorSnapshot(), Direction,
            (NumberScreen.Value as ScreenDevice)?.UniqueId ?? Guid.Empty, Condition.Value);

    private ConnectorSnapshot CreateConnectorSnapshot()
    {
        var group = Connector as NGroup;
        var connector = group?.Shapes.Nodes.OfType<NStepConnector>().FirstOrDefault();
        return new ConnectorSnapshot(group?.UniqueId ?? Guid.Empty, connector?.Name, connector?.MiddleControlPointOffset ?? 0,
            connector?.FromShape?.UniqueId ?? Guid.Empty, connector?.ToShape?.UniqueId ?? Guid.Empty, Direction,
            connector?.Points ?? Array.Empty<Nevron.GraphicsCore.NPointF>());
    }

    /// <summary>
    /// A variable target is bound; a screen is written as its number in the compiled list.
    /// </summary>
    internal VisualBaseProperty GetBindingToScreen(ISeries200BuilderFacade buildingFacade, Func<ScreenDevice, int> getScreenNumber)
        => NumberScreen.Value is ScreenDevice screen
            ? new ConstantProperty(0, getScreenNumber(screen), VariableType.Int)
            : NumberScreen.GetBinding(0, buildingFacade);

    internal VisualBaseProperty GetBindingToCondition(ISeries200BuilderFacade buildingFacade)
        => Condition.Value is ButtonEvent buttonEvent
            ? new ConstantProperty(1, buttonEvent.Id, VariableType.Int)
            : Condition.GetBinding(1, buildingFacade);

    public override string ToString() => Convert.ToString(NumberScreen.Value);

    /// <summary>
    /// "No screen" comes back from a binary project as a copy; it is the one Empty again.
    /// </summary>
    [System.Runtime.Serialization.OnDeserialized]
    private void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
    {
        if (_numberScreen.Value is ScreenDevice { UniqueId: var id } && id == Guid.Empty)
            _numberScreen._value = ScreenDevice.Empty;
    }

    public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        => new[] { NumberScreen.Value, Condition.Value }.OfType<IVariableDescriptor>();

    /// <summary>
    /// Binds the target (NumberScreen) or the condition (Condition) to another variable.
    /// </summary>
    public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        => (propertyName == nameof(NumberScreen) ? NumberScreen : Condition).Value = variableDescriptor;
}

public enum TransitionActions
{
    Enable,
    Disable,
    Clear,
}

public sealed class TransitionsChangedEventArgs : EventArgs
{
    public TransitionToScreen Transition { get; }
    public TransitionActions TransitionActions { get; }

    public TransitionsChangedEventArgs(TransitionToScreen transition, TransitionActions transitionActions)
    {
        Transition = transition;
        TransitionActions = transitionActions;
    }
}

/// <summary>
/// The transitions of one screen; Owner is the screen's shape. Adding a transition to another
/// screen draws its connector, removing it takes the connector away (TransitionsChanged).
/// </summary>
[Serializable]
public sealed class ListTransitions : IEnumerable<TransitionToScreen>
{
    private readonly List<TransitionToScreen> _transitions = new();

    public NShape Owner { get; }

    [field: NonSerialized]
    public event EventHandler<TransitionsChangedEventArgs> TransitionsChanged;

    public ListTransitions(NShape owner)
    {
        Owner = owner;
    }

    public IEnumerable<TransitionToScreen> GetTransitions() => _transitions;

    internal void AddTransition(TransitionToScreen transition)
    {
        transition.ParentListTransitions = this;
        _transitions.Add(transition);
        if (transition.NumberScreen.Value != ScreenDevice.Empty)
            TransitionsChanged?.Invoke(this, new TransitionsChangedEventArgs(transition, TransitionActions.Enable));
    }

    /// <summary>
    /// Restoring a saved screen: the connector is already on the diagram.
    /// </summary>
    internal void AddTransitionSilently(TransitionToScreen transition)
    {
        transition.ParentListTransitions = this;
        _transitions.Add(transition);
    }

    internal void RemoveTransition(TransitionToScreen transition)
    {
        if (_transitions.Remove(transition))
            TransitionsChanged?.Invoke(this, new TransitionsChangedEventArgs(transition, TransitionActions.Disable));
    }

    /// <summary>
    /// After loading, each variable condition or target takes its reference again.
    /// </summary>
    internal void InitializeAfterDeserialized(IVisualizationFacade visualizationFacade)
    {
        var factory = new Factories.TransitionVariableReferenceFactory();
        foreach (var transition in _transitions)
        {
            if (transition.NumberScreen.Value is IVariableDescriptor screenVariable)
                screenVariable.AddVariableReference(factory.Create(transition, "NumberScreen"));
            if (transition.Condition.Value is IVariableDescriptor conditionVariable)
                conditionVariable.AddVariableReference(factory.Create(transition, "Condition"));
        }
    }

    public IEnumerator<TransitionToScreen> GetEnumerator() => _transitions.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
