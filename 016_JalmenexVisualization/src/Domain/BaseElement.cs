using System.ComponentModel;
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Jalmenex.Visualization.Elements.Elements.Primitives;

namespace Jalmenex.Visualization;

/// <summary>
/// Element of a screen: a composite shape drawn by its rendering on the display's character grid,
/// with a library master and its compiled form.
/// </summary>
[Serializable]
public abstract class BaseElement : NCompositeShape
{
    internal const AbilitiesMask defaultAbilitiesMask = (AbilitiesMask)1288;

    protected DisplayBaseRendering _display;
    protected ElementRendering _rendering;
    protected string _title;
    protected string _groupName;
    protected NSizeF _desireSize;

    public int Id { get; set; }

    public string Title => _title;

    public string GroupName => _groupName;

    public DisplayBaseRendering Display => _display;

    [field: NonSerialized]
    public event PropertyChangedEventHandler ElementPropertyChanged;

    protected BaseElement()
    {
    }

    protected BaseElement(DisplayBaseRendering display)
    {
        _display = display;
    }

    protected BaseElement(ElementSnapshot snapshot, DisplayBaseRendering display) : this(display)
    {
        UniqueId = snapshot.UniqueId;
        _groupName = snapshot.GroupName;
        _title = snapshot.Title;
        _desireSize = snapshot.DesireSize;
    }

    public abstract NMaster CreateMaster();

    internal abstract IEnumerable<VisualBaseProperty> GetVisualObject(ISeries200BuilderFacade buildingFacade);

    /// <summary>
    /// Draws the element again from its properties.
    /// </summary>
    internal void Redraw() => _display.Draw(_rendering);

    public virtual void OnInsertedToDocument(ScreenDrawingDocument document)
    {
    }

    internal virtual void UpdateCoordinates()
    {
    }

    public virtual void SetSymbolCountFromBounds(NRectangleF newBounds)
    {
    }

    /// <summary>
    /// Undo/redo state: the bounds; derived classes push after it and pop before it.
    /// </summary>
    public virtual void GetState(Stack<object> stack) => stack.Push(Bounds);

    public virtual void SetState(Stack<object> stack) => Bounds = (NRectangleF)stack.Pop();

    protected internal void OnPropertyChanged(string propertyName)
        => ElementPropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

    protected ElementSnapshot CreateElementSnapshot()
        => new(UniqueId, _groupName, _title, _desireSize, Primitives.Nodes.OfType<NPrimitiveModel>().Select(CreatePrimitiveSnapshot).Where(item => item is not null));

    private static BasePrimitiveSnapshot CreatePrimitiveSnapshot(NPrimitiveModel primitive)
        => primitive switch
        {
            NTextPrimitive text => new TextPrimitiveSnapshot(text.Text, text.Bounds.X, text.Bounds.Y, text.Bounds.Width, text.Bounds.Height),
            NRectanglePath rectangle => new CustomPathPrimitiveSnapshot(RectanglePoints(rectangle.Bounds), new byte[] { 0, 1, 1, 129 }),
            _ => null
        };

    private static NPointF[] RectanglePoints(NRectangleF bounds)
        => new[] { new NPointF(bounds.X, bounds.Y), new NPointF(bounds.Right, bounds.Y), new NPointF(bounds.Right, bounds.Bottom), new NPointF(bounds.X, bounds.Bottom) };

    /// <summary>
    /// Rebuilds the drawn primitives of a restored element; its bounds follow them.
    /// </summary>
    internal void InitializePrimitivesBySnapshot(ElementSnapshot snapshot)
    {
        Primitives.RemoveAllChildren();
        foreach (var primitive in snapshot.PrimitiveSnapshots)
        {
            switch (primitive)
            {
                case TextPrimitiveSnapshot text:
                    Primitives.AddChild(new NTextPrimitive(text.Text, text.X, text.Y, text.Width, text.Height));
                    break;
                case CustomPathPrimitiveSnapshot path when path.Points.Length > 2:
                    var x = path.Points.Min(p => p.X);
                    var y = path.Points.Min(p => p.Y);
                    Primitives.AddChild(new NRectanglePath(x, y, path.Points.Max(p => p.X) - x, path.Points.Max(p => p.Y) - y));
                    break;
            }
        }
        UpdateModelBounds();
    }
}
