using Nevron.Diagram;
using Nevron.GraphicsCore;
using Jalmenex.Visualization.Factories;

namespace Jalmenex.Visualization;

/// <summary>
/// Lays out a loop's diagram: the screens one under the other, and a connector a transition,
/// drawn down or up the column.
/// </summary>
internal sealed class ManagerScreenShapes
{
    private readonly NDrawingDocument _document;

    public ManagerScreenShapes(NDrawingDocument document)
    {
        _document = document;
    }

    internal void MoveTo(IEnumerable<ScreenBaseShape> shapes, float offsetY)
    {
        foreach (var shape in shapes)
            shape.Translate(0, offsetY);
        new ConnectorToDownBuilder(_document).CorrectOffset();
        new ConnectorToUpBuilder(_document).CorrectOffset();
    }

    /// <summary>
    /// Puts the shape at the given place in the column; the others close up around it.
    /// </summary>
    internal void MoveToPosition(ScreenBaseShape shape, int position)
    {
        var shapes = _document.ActiveLayer.Nodes.OfType<ScreenBaseShape>().OrderBy(item => item.Bounds.Y).ToList();
        if (shapes.Count == 0) return;
        var top = shapes[0].Bounds.Y;
        var x = shapes[0].Bounds.X;
        var step = shapes[0].Bounds.Height + Presenters.LoopViewModel.OffsetY;
        shapes.Remove(shape);
        shapes.Insert(Math.Min(position, shapes.Count), shape);
        for (var i = 0; i < shapes.Count; i++)
            shapes[i].Location = new NPointF(x, top + i * step);
    }

    internal void AddConnector(ScreenBaseShape shape, TransitionToScreen transition)
    {
        var target = _document.ActiveLayer.Nodes.OfType<ScreenBaseShape>()
            .FirstOrDefault(item => ReferenceEquals(item.ScreenProperty.Screen, transition.NumberScreen.Value));
        if (target is null) return;
        transition.Direction = target.Bounds.Y >= shape.Bounds.Y ? TransitionDirection.Down : TransitionDirection.Up;
        ConnectorBaseBuilder builder = transition.Direction == TransitionDirection.Down
            ? new ConnectorToDownBuilder(_document)
            : new ConnectorToUpBuilder(_document);
        transition.Connector = builder.CreateAndConnect(shape, target);
    }

    internal void RemoveTransitionConnector(TransitionToScreen transition)
    {
        if (transition.Connector is null) return;
        _document.ActiveLayer.RemoveChild(transition.Connector);
        transition.Connector = null;
    }
}
