/*
 * Builds step connectors between two shapes and spreads parallel connectors sideways so their
 * vertical middle runs don't overlap. Each connector lives in a group together with an image
 * rectangle placed at its pin point. CreateAndConnect asks the subclass for the group, adds it to
 * the active layer, plugs it between the shapes, then lays out again every connector of the
 * subclass's kind. OptimizeConnect finds transitions whose drawn geometry contradicts their stored
 * direction, then renames them and plugs them again through the builder for the corrected
 * direction.
 */
using Nevron.Diagram;
using Nevron.GraphicsCore;
using Jalmenex.Visualization.Domain.Series200;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Jalmenex.Visualization.Factories
{
    internal abstract class ConnectorBaseBuilder
    {
        protected readonly NDrawingDocument _document;
        protected const string UpConnectorName = "UpConnector";
        protected const string DownConnectorName = "DownConnector";
        protected ConnectorBaseBuilder(NDrawingDocument document, float offset)
        {
            _offset = offset;
            _document = document;
        }

        /// <summary>
        /// Step added to a connector's middle offset on each layout attempt; its sign picks the
        /// side, as the subclasses pass 34 or -34.
        /// </summary>
        protected readonly float _offset;
        public const string RectangleName = "Rectangle";
        protected abstract NShape CreateConnector();
        /// <summary>
        /// The group is added to the active layer before plugging, because CorrectOffset gathers
        /// connectors from that layer; this lets the new connector join the layout. CorrectOffset
        /// runs last so that every connector is placed again with the new one present.
        /// </summary>
        internal NShape CreateAndConnect(NShape from, NShape to)
        {
            var connector = CreateConnector();
            _document.ActiveLayer.AddChild(connector);
            Connect(connector, from, to);
            CorrectOffset();
            return connector;
        }
        /// <summary>
        /// Builds a rectangle 4 wide around the vertical line at points[0].X, padded by 2 at each
        /// end. For example, (100,10) and (100,50) give x 98, y 8, width 4, height 44. It returns
        /// the connectors with any middle segment crossing that rectangle. Only points[0].X is
        /// read, so the two points are taken as vertically aligned.
        /// </summary>
        protected IEnumerable<NStepConnector> GetIntersectingConnectorsByPoints(IEnumerable<NStepConnector> documentConnectors, IList<NPointF> points)
        {
            if (points.Count != 2)
                throw new InvalidOperationException();

            var boundConnector = new NRectangleF(points[0].X - 2, Math.Min(points[0].Y, points[1].Y) - 2,
                4, Math.Abs(points[1].Y - points[0].Y) + 4);

            return documentConnectors.Where(child =>
            GetLineSegments(GetMiddlePoints(child)).Any(item => boundConnector.IntersectsWith(item)));
        }

        /// <summary>
        /// Pairs consecutive points into segments, so three points give two segments. NPointF.Empty
        /// marks "no predecessor", so a point equal to it never starts a segment.
        /// </summary>
        private static IEnumerable<NLineSegmentF> GetLineSegments(IEnumerable<NPointF> points)
        {
            NPointF previous = NPointF.Empty;
            foreach (NPointF point in points)
            {
                if (!Equals(previous, NPointF.Empty))
                {
                    yield return new NLineSegmentF(previous, point);
                }

                previous = point;
            }
        }
        /// <summary>
        /// Drops the points equal to the start or end point, which leaves only the bend points of a
        /// step connector.
        /// </summary>
        private static IEnumerable<NPointF> GetMiddlePoints(NPathShape connector) => connector.Points.Where(pt => pt != connector.ModelStartPoint && pt != connector.ModelEndPoint);
        /// <summary>
        /// When excludeConnector is given, the step connector inside it is left out of the layout.
        /// Each connector is checked only against those already placed, so the order of the sort
        /// decides who gets the nearest offset.
        /// </summary>
        internal void CorrectOffset(NShape excludeConnector = null)
        {
            var connectors = new List<NStepConnector>(GetConnectorsFromDocument());

            if (excludeConnector != null)
                connectors.Remove(GetConnector(excludeConnector));
            if (connectors.Count == 0)
                return;

            // Sorts shortest first. The int cast truncates the difference, so heights less than 1
            // apart compare equal.
            connectors.Sort((a, b) => (int)(a.Height - b.Height));
            var processed = new List<NStepConnector>();
            foreach (var connector in connectors)
            {
                FindConnectorLocation(connector, processed);
                processed.Add(connector);
            }
        }
        /// <summary>
        /// The list of others takes step connectors from every group on the layer, of either
        /// direction. Collision is tested only against processed, which comes from one builder's
        /// connectors, so up and down connectors never push each other. The method requires exactly
        /// two bend points.
        /// </summary>
        private void FindConnectorLocation(NStepConnector connector, IList<NStepConnector> processed)
        {
            List<NStepConnector> others = connector.Drawing.ActiveLayer.Nodes
                .OfType<NGroup>()
                .SelectMany(item => item.Shapes.Nodes.OfType<NStepConnector>())
                .Where(item => item != connector)
                .ToList();

            var middlePoints = GetMiddlePoints(connector).ToList();
            if (middlePoints.Count != 2)
                throw new InvalidOperationException();

            // Tries _offset, then 2×_offset, 3×_offset and so on, for example 34, 68, 102, until
            // the candidate vertical line at StartPoint.X + offset crosses no processed connector.
            // The loop ends only when a free offset is found.
            float offset = _offset;
            while (true)
            {
                float x = connector.StartPoint.X;
                var boundRect = new NPointF[] { new NPointF(x + offset, middlePoints[0].Y), new NPointF(x + offset, middlePoints[1].Y) };

                // The first connector laid out, with nothing processed yet, always keeps the
                // offset _offset.
                if (others.Count == 0 || processed.Count == 0 ||
                    !processed.Intersect(GetIntersectingConnectorsByPoints(others, boundRect)).Any())
                {
                    ((NStep3Connector)connector).MiddleControlPointOffset = offset;
                    ((NShape)((NShapeCollection)connector.ParentNode).GetChildByName(RectangleName)).Location =
                        new NPointF(connector.Points[1].X - 16, connector.ModelPinPoint.Y - 16);
                    return;
                }
                offset += _offset;
            }
        }
        /// <summary>
        /// Plugs the connector through the subclass, then adds the image rectangle centred on the
        /// connector's second point X and pin point Y. The rectangle is named RectangleName so that
        /// FindConnectorLocation can find it again.
        /// </summary>
        private void Connect(NShape shape, NShape from, NShape to)
        {
            var connector = GetConnector(shape);
            ConnectShapes(connector, from, to);

            Bitmap bitmap = Properties.Resources.Screens_32;
            var modelPoint = new NPointF(connector.Points[1].X - bitmap.Width / 2f, connector.ModelPinPoint.Y - bitmap.Height / 2f);
            NRectangleShape rectangle = TransitionImageShapeFactory.Create(bitmap, modelPoint, RectangleName);
            ((NGroup)shape).Shapes.AddChild(rectangle);
        }
        /// <summary>
        /// A transition marked Down whose end lies above its start is moved to Up, and one marked
        /// Up whose end lies below its start is moved to Down. Equal Y values and non-group
        /// connectors are left unchanged. Each changed transition is renamed and plugged again with
        /// the ports of getBuilder's builder for its new direction; no offset layout is run here.
        /// </summary>
        internal static void OptimizeConnect(ScreenBaseShape shape, Func<TransitionDirection, ConnectorBaseBuilder> getBuilder)
        {
            var upParrents = new List<TransitionToScreen>();
            var downParrents = new List<TransitionToScreen>();
            foreach (TransitionToScreen transition in shape.GetAllTransitions())
            {
                if (transition.Connector is not NGroup group)
                {
                    continue;
                }

                NStepConnector connector = GetConnector(group);
                if (connector.ModelEndPoint.Y < connector.ModelStartPoint.Y && transition.Direction == TransitionDirection.Down)
                {
                    upParrents.Add(transition);
                }
                else if (connector.ModelEndPoint.Y > connector.ModelStartPoint.Y && transition.Direction == TransitionDirection.Up)
                {
                    downParrents.Add(transition);
                }
            }
            // Maps each list to the direction its transitions must take.
            var groups = new Dictionary<IEnumerable<TransitionToScreen>, TransitionDirection>();
            groups.Add(upParrents, TransitionDirection.Up);
            groups.Add(downParrents, TransitionDirection.Down);
            foreach (KeyValuePair<IEnumerable<TransitionToScreen>, TransitionDirection> keyValues in groups)
            {
                TransitionDirection direction = keyValues.Value;
                foreach (TransitionToScreen transition in keyValues.Key)
                {
                    transition.Direction = direction;
                    var connector = GetConnector((NGroup)transition.Connector);
                    SetConnectorDirection(connector, direction);

                    ConnectorBaseBuilder builder = getBuilder(direction);
                    // The end shapes are found two node levels above the ports the plugs currently
                    // use, before ConnectShapes plugs them again.
                    var to = connector.EndPlug.InwardPort.ParentNode.ParentNode as NShape;
                    var from = connector.StartPlug.InwardPort.ParentNode.ParentNode as NShape;
                    builder.ConnectShapes(connector, from, to);
                }
            }
        }

        protected abstract IEnumerable<NStepConnector> GetConnectorsFromDocument();
        public abstract void ConnectShapes(NStepConnector connector, NShape from, NShape to);
        private static void SetConnectorDirection(INDiagramElement connector, TransitionDirection newDirection)
        {
            connector.Name = newDirection == TransitionDirection.Up
                ? UpConnectorName
                : DownConnectorName;
        }
        /// <summary>
        /// The cast throws for a shape that is not an NGroup, and more than one step connector
        /// throws InvalidOperationException. The first child is read, so the group must hold one.
        /// </summary>
        internal static NStepConnector GetConnector(NShape shape)
        {
            var group = (NGroup)shape;
            var children = group.Shapes.Children(new Nevron.Filters.NInstanceOfTypeFilter(typeof(NStepConnector)));
            if (children.Count > 1)
            {
                throw new InvalidOperationException();
            }

            return (NStepConnector)children[0];
        }
    }
}
