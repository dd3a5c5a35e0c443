using System.ComponentModel;
using System.Drawing;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Filters;
using Nevron.GraphicsCore;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Infrastructure.Adapters;

namespace Jalmenex.Visualization;

/// <summary>
/// The document of one screen: the control elements placed on the display's character grid.
/// </summary>
[Serializable]
public abstract class ScreenDrawingDocument : NDrawingDocument, IDocument, IScreenDocument
{
    [NonSerialized] private HistoryManager _historyService;

    [NonSerialized] private DeviceDescription _deviceDescription;

    /// <summary>
    /// Not kept with the document: the screen keeps the document, and sets this when it loads it.
    /// </summary>
    [field: NonSerialized]
    public ScreenDevice ScreenDevice { get; set; }

    public DeviceDescription DeviceDescription => _deviceDescription;

    public HistoryManager HistoryService => _historyService ??= new HistoryManager();

    string IDocument.Title => ScreenDevice?.Title;

    public void SetDeviceDescription(DeviceDescription deviceDescription) => _deviceDescription = deviceDescription;

    /// <summary>
    /// Inserted elements get their id and their variable references.
    /// </summary>
    public virtual void Initialize()
    {
        EventSinkService.NodeInserted -= OnNodeInserted;
        EventSinkService.NodeInserted += OnNodeInserted;
    }

    private void OnNodeInserted(NNodeEventArgs args)
    {
        if (args.Node is BaseElement element)
            element.OnInsertedToDocument(this);
    }

    public void Commit() => HistoryService.Commit();

    public IEnumerable<ControlElement> GetControlElements() => ActiveLayer.Nodes.OfType<ControlElement>();

    /// <summary>
    /// The smallest id not used by another element of the same type.
    /// </summary>
    internal int GetFreeControlElementId(Type type)
    {
        var used = GetControlElements().Where(item => item.GetType() == type).Select(item => item.Id).ToList();
        var id = 1;
        while (used.Contains(id)) id++;
        return id;
    }

    /// <summary>
    /// An element's position in characters (column, row) of the display.
    /// </summary>
    internal Point GetLocation(ControlElement element)
        => new((int)Math.Round(element.Bounds.X / DisplayBaseRendering.SymbolWidth), (int)Math.Round(element.Bounds.Y / DisplayBaseRendering.SymbolHeight));

    internal void SetLocation(ControlElement element, Point location)
    {
        var bounds = element.Bounds;
        element.Translate(location.X * DisplayBaseRendering.SymbolWidth - bounds.X, location.Y * DisplayBaseRendering.SymbolHeight - bounds.Y);
    }

    /// <summary>
    /// A picture of the screen, shown on its shape in the loop diagram.
    /// </summary>
    internal Task<Bitmap> GetScreenShot()
    {
        var bitmap = new Bitmap(Math.Max(1, (int)Width), Math.Max(1, (int)Height));
        using (var graphics = Graphics.FromImage(bitmap))
        {
            graphics.Clear(Color.White);
            var context = new NPaintContext(graphics);
            foreach (var element in ActiveLayer.Nodes.OfType<NDiagramElement>())
                element.Paint(context);
        }
        return Task.FromResult(bitmap);
    }

    public float Width { get; protected set; }

    public float Height { get; protected set; }

    public bool IsModified { get; set; }

    Guid IDocument.UniqueId => UniqueId;

    public string GetTooltipDocument() => ScreenDevice?.Description;

    Jalmenex.General.IHistoryService IDocument.GetHistoryService() => null;

    public IEnumerable<TNode> GetNodes<TNode>() => ActiveLayer.Nodes.OfType<TNode>();
}

/// <summary>
/// A screen's document as the variable references see it.
/// </summary>
public interface IScreenDocument
{
    IEnumerable<ControlElement> GetControlElements();
}

/// <summary>
/// The screen of a character display: SymbolsPerLine characters on CountLines lines.
/// </summary>
[Serializable]
public sealed class SymbolsScreenDrawingDocument : ScreenDrawingDocument
{
    public int SymbolsPerLine { get; private set; }

    public int CountLines { get; private set; }

    public SymbolsScreenDrawingDocument(int symbolsPerLine, int countLines)
    {
        SymbolsPerLine = symbolsPerLine;
        CountLines = countLines;
        Width = symbolsPerLine * DisplayBaseRendering.SymbolWidth;
        Height = countLines * DisplayBaseRendering.SymbolHeight;
    }

    internal static SymbolsScreenDrawingDocument Create(DeviceDescription deviceDescription)
    {
        var display = deviceDescription.DeviceFamily.Display;
        var document = new SymbolsScreenDrawingDocument(display.Width, display.Height);
        document.SetDeviceDescription(deviceDescription);
        return document;
    }

    internal static SymbolsScreenDrawingDocument FromSnapshot(SymbolsScreenDocumentSnapshot snapshot, DeviceDescription deviceDescription, ControlElementFactory controlElementFactory)
    {
        var document = new SymbolsScreenDrawingDocument(snapshot.SymbolsPerLine, snapshot.CountLines)
        {
            UniqueId = snapshot.UniqueId,
            Width = snapshot.Width,
            Height = snapshot.Height
        };
        document.SetDeviceDescription(deviceDescription);
        var display = DisplayRenderingFactory.Create(deviceDescription.DeviceFamily.Display);
        foreach (var elementSnapshot in snapshot.ElementSnapshots)
            document.ActiveLayer.AddChild(controlElementFactory.Create(elementSnapshot, display));
        return document;
    }

    public SymbolsScreenDocumentSnapshot CreateSnapshot()
        => new(UniqueId, SymbolsPerLine, CountLines, Width, Height,
            GetControlElements().Where(item => !item.IsHoveringElement).Select(item => item.CreateSnapshot()));
}

/// <summary>
/// The screen editor's drawing: shows a screen's document and tells the editor what is selected.
/// </summary>
public sealed class ScreenDrawingView : NDrawingView, IVisualizationItemView, IGridOwnerView
{
    public IHostContract Host { get; }

    public ScreenDrawingView(IHostContract host, ScreenDrawingDocument document)
    {
        Host = host;
        Document = document;
        NodeSelected += args => SelectionChanged?.Invoke(this, EventArgs.Empty);
        NodeDeselected += args => SelectionChanged?.Invoke(this, EventArgs.Empty);
        TransformationsChanged += (sender, args) => ScaleChanged?.Invoke(this, EventArgs.Empty);
        document.Modified += args => DocumentModified?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler ScaleChanged;
    public event EventHandler SelectionChanged;
    public event EventHandler DocumentModified;

    IDocument IDocumentContainer.Document => (ScreenDrawingDocument)Document;

    public float ScaleValue => ScaleX;

    float IVisualizationItemView.Scale => ScaleX;

    bool IVisualizationItemView.Zoom(float value) { Zoom(value); return true; }

    bool IVisualizationItemView.ZoomIn() { ZoomIn(); return true; }

    bool IVisualizationItemView.ZoomOut() { ZoomOut(); return true; }

    /// <summary>
    /// The host's library gets the masters of the description's screen elements, to drag onto the screen.
    /// </summary>
    public void InitializeLibrary(Type typeLibraryDocument)
    {
        var description = Host.GetDeviceDescription();
        var display = DisplayRenderingFactory.Create(description.DeviceFamily.Display);
        var library = (NLibraryDocument)Activator.CreateInstance(typeLibraryDocument);
        foreach (var element in new VisualDataProxy(description, Host.GetVisualizationResources()).GetVisualElements())
            library.AddChild(element.CreateElement(display).CreateMaster());
        new AddLibraryComponentTabService(((ILibraryController)Host).LibraryBrowser).AddTabFromDocument(library, Document.Title, null, null);
    }

    public IEnumerable<ISelectableElement> GetSelectedElements() => Selection.Nodes.OfType<ISelectableElement>();

    public void ChangeGridVisibility(bool isVisible)
    {
        Grid.Visible = isVisible;
        Invalidate();
    }

    public int GridStep { get; private set; }

    public void ChangeGridStep(int step)
    {
        GridStep = step;
        Invalidate();
    }
}
