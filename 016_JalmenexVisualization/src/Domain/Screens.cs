using System.Drawing;
using Nevron.Diagram;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.Visualization.Elements.Elements.Transitions;
using Jalmenex.Visualization.Elements.Transitions;

namespace Jalmenex.Visualization;

/// <summary>
/// What the screen shapes and the serialization need from the module: the host and the tree.
/// </summary>
public interface IVisualizationFacade
{
    IHostContract Host { get; }

    IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions();
}

/// <summary>
/// A screen of the device's display: its title and description, and the document that holds its
/// control elements.
/// </summary>
[Serializable]
public sealed class ScreenDevice : IModifiedEventHandler
{
    [NonSerialized] private static ScreenDevice _empty;

    private string _title;
    private string _description;
    [NonSerialized] private ScreenDrawingDocument _screenDocument;

    /// <summary>
    /// The document as binary projects keep it; ScreenDeviceFactory reads it back after loading.
    /// </summary>
    private byte[] _screenDocumentData;

    /// <summary>
    /// "No screen": the target of a transition that leads nowhere.
    /// </summary>
    public static ScreenDevice Empty => _empty ??= new ScreenDevice(string.Empty) { UniqueId = Guid.Empty };

    public Guid UniqueId { get; private set; } = Guid.NewGuid();

    public string Title
    {
        get => _title;
        set
        {
            if (_title == value) return;
            _title = value;
            TitleScreenChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public string Description
    {
        get => _description;
        set => _description = value;
    }

    public bool ShouldHideEmptyRows { get; set; }

    public ScreenDrawingDocument ScreenDocument
    {
        get => _screenDocument;
        set => _screenDocument = value;
    }

    [field: NonSerialized] public event EventHandler TitleScreenChanged;
    [field: NonSerialized] public event EventHandler ScreenContentChanged;
    [field: NonSerialized] public event EventHandler Modified;

    public ScreenDevice(string title)
    {
        _title = title;
    }

    /// <summary>
    /// A screen restored from its snapshot, with a new document for the device's display that
    /// holds the snapshot's elements.
    /// </summary>
    internal ScreenDevice(ScreenDeviceSnapshot snapshot, DeviceDescription deviceDescription, ControlElementFactory controlElementFactory)
    {
        UniqueId = snapshot.UniqueId;
        _title = snapshot.Title;
        _description = snapshot.Description;
        ShouldHideEmptyRows = snapshot.ShouldHideEmptyRows;
        _screenDocument = SymbolsScreenDrawingDocument.FromSnapshot(snapshot.DocumentSnapshot, deviceDescription, controlElementFactory);
        _screenDocument.ScreenDevice = this;
    }

    internal byte[] GetScreenDocumentData() => _screenDocumentData;

    [System.Runtime.Serialization.OnSerializing]
    private void OnSerializing(System.Runtime.Serialization.StreamingContext context)
        => _screenDocumentData = _screenDocument is null ? _screenDocumentData : new ScreenSerializator().Serialize(_screenDocument);

    public ScreenDeviceSnapshot CreateSnapshot() => CreateScreenDeviceSnapshot();

    public ScreenDeviceSnapshot CreateScreenDeviceSnapshot()
        => new(UniqueId, Title, Description, ShouldHideEmptyRows, ((SymbolsScreenDrawingDocument)ScreenDocument).CreateSnapshot());

    public void AttachToModifiedEvent(NDrawingDocument doc) => doc.Modified += OnDocumentModified;

    public void DetachFromModifiedEvent(NDrawingDocument doc) => doc.Modified -= OnDocumentModified;

    private void OnDocumentModified(NDocumentEventArgs args)
    {
        Modified?.Invoke(this, EventArgs.Empty);
        ScreenContentChanged?.Invoke(this, EventArgs.Empty);
    }

    public override string ToString() => Title;
}

/// <summary>
/// A screen's document as bytes, the form binary projects keep it in.
/// </summary>
internal sealed class ScreenSerializator
{
    internal byte[] Serialize(ScreenDrawingDocument document)
    {
        using var stream = new MemoryStream();
        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, document);
        return stream.ToArray();
    }

    /// <summary>
    /// The elements' bound variables are the host's again (InitializeAfterDeserialized).
    /// </summary>
    internal ScreenDrawingDocument Deserialize(byte[] data, IHostContract host)
    {
        using var stream = new MemoryStream(data);
        var document = (ScreenDrawingDocument)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new Infrastructure.Details.Serialization.ProjectSerializationBinder() }.Deserialize(stream);
        foreach (var element in document.GetControlElements())
            element.InitializeAfterDeserialized(host);
        return document;
    }
}

/// <summary>
/// A new screen's document, for the device's display.
/// </summary>
internal static class ScreenDocumentFactory
{
    internal static ScreenDrawingDocument CreateDocument(DeviceDescription deviceDescription)
        => SymbolsScreenDrawingDocument.Create(deviceDescription);
}

/// <summary>
/// Property object of a screen's shape, shown in the property grid.
/// </summary>
[Serializable]
public abstract class ScreenBaseProperty
{
    protected readonly ScreenDevice _screen;

    protected ScreenBaseProperty(ScreenDevice screen)
    {
        _screen = screen;
    }

    [System.ComponentModel.Browsable(false)]
    public ScreenDevice Screen => _screen;

    public string Title
    {
        get => _screen.Title;
        set => _screen.Title = value;
    }

    public string Description
    {
        get => _screen.Description;
        set => _screen.Description = value;
    }
}

/// <summary>
/// A screen's shape on the loop diagram: the screen and its transitions to other screens.
/// </summary>
[Serializable]
public sealed class ScreenShapeProperty : ScreenBaseProperty
{
    private readonly ListTransitions _transitions;

    [NonSerialized] private IVisualizationFacade _visualFacade;

    [System.ComponentModel.Browsable(false)]
    public ListTransitions Transitions => _transitions;

    public ScreenShapeProperty(ScreenDevice screen, IVisualizationFacade visualFacade, NShape shape) : base(screen)
    {
        _visualFacade = visualFacade;
        _transitions = new ListTransitions(shape);
    }

    internal ScreenShapeProperty(ScreenShapePropertySnapshot snapshot, IVisualizationFacade visualFacade, NShape shape, ControlElementFactory controlElementFactory)
        : this(new ScreenDevice(snapshot.ScreenDeviceSnapshot, visualFacade.Host.GetDeviceDescription(), controlElementFactory), visualFacade, shape)
    {
        foreach (var transitionSnapshot in snapshot.ListTransitionsSnapshot.TransitionSnapshots)
        {
            var transition = new TransitionToScreen(transitionSnapshot, _transitions);
            transition.Connector = NGroupExtensions.FromSnapshot(transitionSnapshot.ConnectorSnapshot);
            _transitions.AddTransitionSilently(transition);
        }
    }

    public ScreenShapePropertySnapshot CreateSnapshot()
        => new(new ListTransitionsSnapshot(_transitions.GetTransitions().Select(item => item.CreateSnapshot())),
            Screen.CreateScreenDeviceSnapshot());
}

/// <summary>
/// Screens and transitions copied together, with the variables they use.
/// </summary>
public sealed class ScreenCopyData
{
    public ScreenDevice Device { get; }
    public TransitionToScreen[] Transitions { get; }
    public IVariableDescriptor[] Variables { get; }

    public ScreenCopyData(ScreenDevice device, IEnumerable<TransitionToScreen> transitions, IEnumerable<IVariableDescriptor> variables)
    {
        Device = device;
        Transitions = transitions.ToArray();
        Variables = variables.ToArray();
    }
}
