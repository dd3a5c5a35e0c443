using System.Drawing;
using Nevron.GraphicsCore;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Elements.Elements.Primitives;
using Jalmenex.Visualization.Elements.Transitions;

namespace Jalmenex.Visualization;

/// <summary>
/// Immutable captures of the screen tree, written by the domain classes and read back by the store
/// models (JSON) and the copy/paste service.
/// </summary>
public sealed class ElementSnapshot
{
    public Guid UniqueId { get; }
    public string GroupName { get; }
    public string Title { get; }
    public NSizeF DesireSize { get; }
    public BasePrimitiveSnapshot[] PrimitiveSnapshots { get; }

    public ElementSnapshot(Guid uniqueId, string groupName, string title, NSizeF desireSize, IEnumerable<BasePrimitiveSnapshot> primitiveSnapshots)
    {
        UniqueId = uniqueId;
        GroupName = groupName;
        Title = title;
        DesireSize = desireSize;
        // ToArray runs the caller's sequence once and keeps its own copy, so later changes to the
        // source do not reach the snapshot. A null sequence throws ArgumentNullException here.
        PrimitiveSnapshots = primitiveSnapshots.ToArray();
    }
}

public sealed class ElementPropertySnapshot
{
    public string Name { get; }
    public string DisplayName { get; }
    public string Description { get; }
    public string Category { get; }
    public bool IsReadOnly { get; }
    public VariableType DataType { get; }
    public object DefaultValue { get; }
    public ValidatorSnapshot Validator { get; }

    public ElementPropertySnapshot(string name, string displayName, string description, string category, bool isReadOnly, VariableType dataType, object defaultValue, ValidatorSnapshot validator)
    {
        Name = name;
        DisplayName = displayName;
        Description = description;
        Category = category;
        IsReadOnly = isReadOnly;
        DataType = dataType;
        DefaultValue = defaultValue;
        Validator = validator;
    }
}

public sealed class SymbolsScreenDocumentSnapshot
{
    public Guid UniqueId { get; }
    public int SymbolsPerLine { get; }
    public int CountLines { get; }
    public float Width { get; }
    public float Height { get; }
    public ControlElementSnapshot[] ElementSnapshots { get; }

    public SymbolsScreenDocumentSnapshot(Guid uniqueId, int symbolsPerLine, int countLines, float width, float height, IEnumerable<ControlElementSnapshot> elementSnapshots)
    {
        UniqueId = uniqueId;
        SymbolsPerLine = symbolsPerLine;
        CountLines = countLines;
        Width = width;
        Height = height;
        ElementSnapshots = elementSnapshots.ToArray();
    }
}

public sealed class ScreenDeviceSnapshot
{
    public Guid UniqueId { get; }
    public string Title { get; }
    public string Description { get; }
    public bool ShouldHideEmptyRows { get; }
    public SymbolsScreenDocumentSnapshot DocumentSnapshot { get; }

    public ScreenDeviceSnapshot(Guid uniqueId, string title, string description, bool shouldHideEmptyRows, SymbolsScreenDocumentSnapshot documentSnapshot)
    {
        UniqueId = uniqueId;
        Title = title;
        Description = description;
        ShouldHideEmptyRows = shouldHideEmptyRows;
        DocumentSnapshot = documentSnapshot;
    }
}

public sealed class TransitionToScreenSnapshot
{
    public Guid UniqueId { get; }
    public TypeEvents EventType { get; }
    public ConnectorSnapshot ConnectorSnapshot { get; }
    public TransitionDirection Direction { get; }
    /// <summary>
    /// The destination is held by its id, so a snapshot holds no reference to another screen's
    /// objects.
    /// </summary>
    public Guid DestinationScreen { get; }
    /// <summary>
    /// A ButtonEvent, an IVariableDescriptor, or the Guid of a variable read back from a store model.
    /// </summary>
    public object ConditionValue { get; }

    public TransitionToScreenSnapshot(Guid uniqueId, TypeEvents eventType, ConnectorSnapshot connectorSnapshot, TransitionDirection direction, Guid destinationScreen, object conditionValue)
    {
        UniqueId = uniqueId;
        EventType = eventType;
        ConnectorSnapshot = connectorSnapshot;
        Direction = direction;
        DestinationScreen = destinationScreen;
        ConditionValue = conditionValue;
    }
}

public sealed class ListTransitionsSnapshot
{
    public TransitionToScreenSnapshot[] TransitionSnapshots { get; }

    public ListTransitionsSnapshot(IEnumerable<TransitionToScreenSnapshot> transitionSnapshots)
    {
        TransitionSnapshots = transitionSnapshots.ToArray();
    }
}

public sealed class ScreenShapePropertySnapshot
{
    public ListTransitionsSnapshot ListTransitionsSnapshot { get; }
    public ScreenDeviceSnapshot ScreenDeviceSnapshot { get; }

    public ScreenShapePropertySnapshot(ListTransitionsSnapshot listTransitionsSnapshot, ScreenDeviceSnapshot screenDeviceSnapshot)
    {
        ListTransitionsSnapshot = listTransitionsSnapshot;
        ScreenDeviceSnapshot = screenDeviceSnapshot;
    }
}

/// <summary>
/// A loop and its screens; the capture that Loop.CreateSnapshot writes and Loop.FromSnapshot reads
/// back.
/// </summary>
public sealed class LoopSnapshot
{
    public string Name { get; }
    public string Description { get; }
    /// <summary>
    /// Loop.FromSnapshot gives the new diagram document this id, so anything keyed by the document
    /// id finds the same loop again.
    /// </summary>
    public Guid DocumentUId { get; }
    public ScreenShapeSnapshot[] Screens { get; }

    public LoopSnapshot(string name, string description, Guid documentUId, IEnumerable<ScreenShapeSnapshot> screens)
    {
        Name = name;
        Description = description;
        DocumentUId = documentUId;
        // Copied into an array for the same reason as the element's primitives: the snapshot does
        // not follow the source after it is built.
        Screens = screens.ToArray();
    }
}
