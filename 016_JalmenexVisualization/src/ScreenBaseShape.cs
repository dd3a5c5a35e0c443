/*
 * Base for diagram shapes that stand for screens: it holds the screen's property object, hands it
 * out for selection, and builds a snapshot of bounds, background image and properties. It finds
 * transitions tied to the shape, either listed in its own properties or reached through step
 * connectors plugged into its top-right and bottom-left ports. It can also replace its background
 * with a fresh screenshot of the screen document while the document's modification service is
 * paused.
 */
namespace Jalmenex.Visualization;

using System;
using System.Linq;
using System.Drawing;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Collections.Generic;

using JetBrains.Annotations;

using Nevron.Dom;
using Nevron.GraphicsCore;
using Nevron.Diagram;

using ExternalInterfaces;
using ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;

/// <summary>
/// Базовый класс для классов-наследников фигур, отображаемых в визуализации
/// </summary>
[Serializable]
public abstract class ScreenBaseShape : NCompositeShape, ISelectableElement
{
    internal ScreenBaseProperty ScreenProperty => this._screenProperty;

    /// <summary>
    /// Port names that both derived shapes give their ports, and that GetStepConnectors looks up.
    /// </summary>
    internal const string TopLeft = "topleft";
    internal const string BottomLeft = "bottomleft";
    internal const string TopRight = "topright";
    internal const string BottomRight = "bottomright";

    /// <summary>
    /// Assigned by the derived constructors; Title, ToString and the snapshot read it without a
    /// null check.
    /// </summary>
    protected ScreenBaseProperty _screenProperty = null!;

    public ScreenShapeSnapshot CreateSnapshot()
    {
        NRectangleF bounds = Bounds;
        // Background is kept only when the primitive named "Rectangle" has an image fill,
        // otherwise null; a missing rectangle throws.
        Bitmap? background = (Primitives.GetChildByName(name: "Rectangle") as NRectanglePath ?? throw new InvalidOperationException()).Style.FillStyle is NImageFillStyle imgStyle ? imgStyle.Bitmap : null;
        // Version code: 0 for ScreenShape, 1 for ScreenshotShape; any other subclass is rejected.
        int type = this switch
        {
            ScreenShape => 0,
            ScreenshotShape => 1,
            _ => throw new NotSupportedException()
        };

        Guid shpuid = UniqueId;
        ScreenShapePropertySnapshot screenShapePropSnapshot;
        // Only a ScreenShapeProperty can produce a property snapshot.
        if (_screenProperty is ScreenShapeProperty screenShapeProperty)
            screenShapePropSnapshot = screenShapeProperty.CreateSnapshot();
        else
            throw new NotSupportedException();

        return new ScreenShapeSnapshot(version: type, uniqueId: shpuid, propertySnapshot: screenShapePropSnapshot, x: bounds.X, y: bounds.Y, width: bounds.Width, height: bounds.Height, documentContent: background);
    }
    internal abstract void UpdateName();

    #region ISelectableElement

    public override string ToString() => _screenProperty.Title;

    /// <summary>
    /// Returns this same instance, so a "clone" shares all state with the original.
    /// </summary>
    public override object Clone() => this;

    public string Title => _screenProperty.Title;

    public object GetSelectableElementProperty() => _screenProperty;



    [field: NonSerialized] public event PropertyChangedEventHandler? PropertyChanged;

    [NotifyPropertyChangedInvocator]
    protected virtual void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, e: new PropertyChangedEventArgs(propertyName));
    }

    #endregion

    #region AdditionalMethods

    /// <summary>
    /// Own transitions whose target is not ScreenDevice.Empty, united with transitions owned by the
    /// shapes at the far end of attached step connectors; Union drops duplicates.
    /// </summary>
    internal IEnumerable<TransitionToScreen> GetAllTransitions() =>
        ((ScreenShapeProperty)_screenProperty).Transitions
            .Where(item => item.NumberScreen.Value != ScreenDevice.Empty)
            .Union(second: GetStepConnectors()
            .Select(stepConnector =>
            {
                ScreenBaseShape transitionSBShape = (ScreenBaseShape)stepConnector.FromShape;
                INNode searchConnector = stepConnector.ParentNode.ParentNode;
                // The other shape's transition is matched by reference against the node two levels
                // above the step connector; connectors with no match are filtered out below.
                return (item: ((ScreenShapeProperty)transitionSBShape.ScreenProperty).Transitions.FirstOrDefault(item => ReferenceEquals(item.Connector, searchConnector)), transitionSBShape);
            })
            .Where(item => item.item != null)
            .Select((item, idx) => item.item!));

    internal IEnumerable<TransitionToScreen> GetTransitionsFromScreen() => ((ScreenShapeProperty)_screenProperty).
        Transitions.Where(tr => tr.NumberScreen.Value != ScreenDevice.Empty);

    /// <summary>
    /// One entry per attached step connector, so a shape linked twice is returned twice.
    /// </summary>
    internal IEnumerable<ScreenBaseShape> GetReferencedScreenShapes() => GetStepConnectors().Select(stepConnector => (ScreenBaseShape)stepConnector.FromShape);

    internal async Task UpdateScreenShape()
    {
        NRectanglePath rectangleForImage = (NRectanglePath)Primitives.GetChildByName(name: "Rectangle");
        INService? service = (Drawing as NDocument)?.GetServiceOfType(type: typeof(ModifiedService));
        ScreenDrawingDocument? screenDocument = ScreenProperty.Screen.ScreenDocument;
        if (screenDocument is null)
            throw new InvalidOperationException();
        // With no service the status counts as Stopped, so nothing is resumed afterwards.
        ServiceStatus prevStatus = service?.PauseEx() ?? ServiceStatus.Stopped;

        NFillStyle? fillStyle = rectangleForImage.Style.FillStyle;

        rectangleForImage.Style.FillStyle = new NImageFillStyle(await screenDocument.GetScreenShot()) { TextureMappingStyle = { MapLayout = MapLayout.Fit } };
        // The new fill is set before the old one is disposed, so the rectangle never holds a
        // disposed style.
        fillStyle?.Dispose();

        if (prevStatus == ServiceStatus.Running)
            service?.Resume();
    }

    /// <summary>
    /// Only the TopRight and BottomLeft ports are searched; each plug's grandparent node is kept
    /// when it is an NStepConnector.
    /// </summary>
    private IEnumerable<NStepConnector> GetStepConnectors() =>
        new[] { Ports.GetChildByName(name: TopRight), Ports.GetChildByName(name: BottomLeft) }
            .Cast<NPort>()
            .Select(port => port.Plugs)
            .Where(plugs => plugs is { Count: not 0 })
            .SelectMany(plugs => plugs.Cast<NPlug>(), (plugs, plug) => plug.ParentNode.ParentNode)
            .OfType<NStepConnector>();

    #endregion
}
