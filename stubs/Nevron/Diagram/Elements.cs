// Stand-in for Nevron Diagram: elements, shapes, ports and collections kept as plain data (no renderer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;

namespace Nevron.Diagram
{
    public interface INDiagramElement : INElement
    {
        Guid UniqueId { get; }
        NDrawingDocument Drawing { get; }
    }

    [Serializable]
    public abstract class NDiagramElement : INDiagramElement, ICloneable
    {
        public string Name { get; set; }
        public Guid UniqueId { get; set; } = Guid.NewGuid();
        public object Tag { get; set; }
        public INNode ParentNode { get; internal set; }
        public NStyle Style { get; set; } = new NStyle();
        public string StyleSheetName { get; set; }

        /// <summary>The document this element is in, found through its parents.</summary>
        public NDocument Document
        {
            get
            {
                for (INNode node = this; node != null; node = node.ParentNode)
                    if (node is NDocument document) return document;
                return null;
            }
        }

        public NDrawingDocument Drawing => Document as NDrawingDocument;

        public virtual object Clone() => MemberwiseClone();

        public virtual void Paint(NPaintContext context) { }

        internal void OnChanged() => Document?.OnModified(this);
    }

    /// <summary>An element holding child elements in order.</summary>
    [Serializable]
    public class NElementCollection : NDiagramElement, IEnumerable
    {
        private readonly List<INNode> children = new List<INNode>();

        public int ChildrenCount => children.Count;

        public NNodeList Nodes => new NNodeList(children);

        public virtual void AddChild(INNode child)
        {
            if (child is NDiagramElement element) element.ParentNode = this;
            children.Add(child);
            Document?.OnNodeInserted(child);
        }

        public virtual void RemoveChild(INNode child)
        {
            var document = Document;
            if (document != null && !document.OnNodeRemoving(child)) return;
            if (!children.Remove(child)) return;
            if (child is NDiagramElement element) element.ParentNode = null;
            document?.OnModified(this);
        }

        public void RemoveAllChildren()
        {
            foreach (var child in children.ToArray()) RemoveChild(child);
        }

        public int IndexOfChild(INNode child) => children.IndexOf(child);

        public INNode GetChildByName(string name) => children.FirstOrDefault(child => child.Name == name);

        public NNodeList Children(INFilter filter) => filter == null ? Nodes : Nodes.Filter(filter);

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    [Serializable]
    public class NLayer : NElementCollection
    {
    }

    [Serializable]
    public class NShapeCollection : NElementCollection
    {
    }

    [Serializable]
    public class NPrimitiveModelCollection : NElementCollection
    {
    }

    [Serializable]
    public class NPortCollection : NElementCollection
    {
    }

    [Serializable]
    public class NLabelCollection : NElementCollection
    {
        public Guid DefaultLabelUniqueId { get; set; }

        public NLabel DefaultLabel
        {
            get
            {
                var labels = Nodes.OfType<NLabel>().ToList();
                var label = labels.FirstOrDefault(item => item.UniqueId == DefaultLabelUniqueId) ?? labels.FirstOrDefault();
                if (label == null)
                {
                    label = new NBoundsLabel();
                    AddChild(label);
                    DefaultLabelUniqueId = label.UniqueId;
                }
                return label;
            }
        }
    }

    [Serializable]
    public class NStyleSheetCollection : NElementCollection
    {
    }

    [Flags]
    public enum AbilitiesMask
    {
        None = 0, ProtectMove = 1, ProtectResize = 2, ProtectDelete = 4, ProtectCopy = 8, ProtectSelect = 16,
        ProtectRotate = 32, ProtectEdit = 64, UnprotectMove = 128, UnprotectResize = 256, ProtectInplaceEdit = 1024,
        All = 0xFFFFFF
    }

    /// <summary>Which edits of a shape are refused.</summary>
    [Serializable]
    public struct NAbilities
    {
        public NAbilities(AbilitiesMask mask) { Mask = mask; }
        public AbilitiesMask Mask { get; set; }
    }

    [Flags]
    public enum InteractionStyleMask { None = 0, Handles = 1, Bounds = 2, All = 3 }

    [Serializable]
    public struct NInteractionStyle
    {
        public NInteractionStyle(InteractionStyleMask mask) { Mask = mask; }
        public InteractionStyleMask Mask { get; set; }
    }

    public enum CursorType { Default, Finger, Move }

    [Serializable]
    public class NCursorAttribute
    {
        public CursorType Type { get; set; }
    }

    [Serializable]
    public class NInteractivityStyle
    {
        public NCursorAttribute Cursor { get; } = new NCursorAttribute();
    }

    [Serializable]
    public class NStyle : ICloneable
    {
        public NFillStyle FillStyle { get; set; }
        public NStrokeStyle StrokeStyle { get; set; }
        public NTextStyle TextStyle { get; set; }
        public NInteractivityStyle InteractivityStyle { get; set; } = new NInteractivityStyle();
        public object Clone() => MemberwiseClone();
    }

    [Serializable]
    public class NStyleSheet : NDiagramElement
    {
        public NStyleSheet() { }
        public NStyleSheet(string name) { Name = name; }
    }

    /// <summary>An element with bounds in the document.</summary>
    [Serializable]
    public abstract class NModel : NDiagramElement
    {
        private NRectangleF bounds;

        public virtual NRectangleF Bounds
        {
            get => bounds;
            set { bounds = value; OnChanged(); }
        }

        public NPointF Location
        {
            get => Bounds.Location;
            set => Bounds = new NRectangleF(value, Bounds.Size);
        }

        public float Width => Bounds.Width;
        public float Height => Bounds.Height;
        public NPointF Center => Bounds.Center;

        public NAbilities Protection { get; set; }
        public NInteractionStyle InteractionStyle { get; set; } = new NInteractionStyle(InteractionStyleMask.All);

        public virtual void Translate(float dx, float dy) => Bounds = new NRectangleF(Bounds.X + dx, Bounds.Y + dy, Bounds.Width, Bounds.Height);

        public virtual bool HitTest(NPointF point) => Bounds.Contains(point);

        /// <summary>Draws the outline with the stroke style (black, 1 px by default).</summary>
        internal void DrawOutline(Graphics graphics, global::System.Drawing.Drawing2D.GraphicsPath path = null)
        {
            var stroke = Style?.StrokeStyle;
            if (stroke != null && stroke.Width.Value <= 0) return;
            using (var pen = new Pen(stroke?.Color ?? Color.Black, stroke?.Width.Value ?? 1))
                if (path != null) graphics.DrawPath(pen, path); else graphics.DrawRectangle(pen, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
        }

        internal void Fill(Graphics graphics)
        {
            switch (Style?.FillStyle)
            {
                case NImageFillStyle image when image.Image != null:
                    graphics.DrawImage(image.Image, Bounds.ToRectangleF());
                    break;
                case NColorFillStyle color:
                    using (var brush = new SolidBrush(color.Color)) graphics.FillRectangle(brush, Bounds.ToRectangleF());
                    break;
            }
        }
    }

    [Serializable]
    public abstract class NPrimitiveModel : NModel
    {
        /// <summary>A shape made of a copy of this primitive.</summary>
        public NShape CreateShape()
        {
            var shape = new NCompositeShape();
            shape.Primitives.AddChild((NModel)Clone());
            shape.UpdateModelBounds();
            return shape;
        }
    }

    [Serializable]
    public class NRectanglePath : NPrimitiveModel
    {
        public NRectanglePath() { }
        public NRectanglePath(float x, float y, float width, float height) { Bounds = new NRectangleF(x, y, width, height); }

        public override void Paint(NPaintContext context)
        {
            Fill(context.Graphics);
            DrawOutline(context.Graphics);
        }
    }

    public enum PathType { OpenFigure, ClosedFigure }

    [Serializable]
    public class NCustomPath : NPrimitiveModel
    {
        public NCustomPath(global::System.Drawing.Drawing2D.GraphicsPath path, PathType type)
        {
            Path = path;
            Type = type;
            Bounds = new NRectangleF(path.GetBounds());
        }
        [field: NonSerialized] public global::System.Drawing.Drawing2D.GraphicsPath Path { get; }
        public PathType Type { get; }

        public override void Paint(NPaintContext context) => DrawOutline(context.Graphics, Path);
        public override void Translate(float dx, float dy)
        {
            using (var matrix = new global::System.Drawing.Drawing2D.Matrix()) { matrix.Translate(dx, dy); Path.Transform(matrix); }
            base.Translate(dx, dy);
        }
    }

    [Serializable]
    public class NTextPrimitive : NPrimitiveModel
    {
        public NTextPrimitive() { }
        public NTextPrimitive(string text, NRectangleF bounds) { Text = text; Bounds = bounds; }
        public NTextPrimitive(string text, float x, float y, float width, float height) : this(text, new NRectangleF(x, y, width, height)) { }
        public string Text { get; set; }

        public override void Paint(NPaintContext context)
        {
            var color = (Style?.TextStyle?.FillStyle as NColorFillStyle)?.Color ?? Color.Black;
            // Always the default system font, whatever the text style holds, unlike Nevron, which
            // draws text with its text style's font.
            using (var brush = new SolidBrush(color))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                context.Graphics.DrawString(Text ?? string.Empty, SystemFonts.DefaultFont, brush, Bounds.ToRectangleF(), format);
        }
    }

    public enum ShapeElementsMask { None = 0, Ports = 1, Labels = 2, All = 3 }

    public enum RouteObstacleType { None, Bounds, ExactShape }

    [Serializable]
    public class NShape : NModel
    {
        private NPortCollection ports;
        private NLabelCollection labels;

        public NPrimitiveModelCollection Primitives { get; private set; } = new NPrimitiveModelCollection();

        public NPortCollection Ports => ports;

        public NLabelCollection Labels => labels;

        public RouteObstacleType RouteObstacleType { get; set; }

        public string Text { get => labels?.DefaultLabel.Text; set { if (labels == null) CreateShapeElements(ShapeElementsMask.Labels); labels.DefaultLabel.Text = value; } }

        /// <summary>A shape starts with empty port and label collections.</summary>
        public NShape()
        {
            Primitives.ParentNode = this;
            CreateShapeElements(ShapeElementsMask.All);
        }

        /// <summary>A copy draws its own copies of the primitives.</summary>
        public override object Clone()
        {
            var clone = (NShape)base.Clone();
            clone.Primitives = new NPrimitiveModelCollection { ParentNode = clone };
            foreach (var primitive in Primitives.Nodes.OfType<NModel>())
                clone.Primitives.AddChild((NModel)primitive.Clone());
            return clone;
        }

        public void CreateShapeElements(ShapeElementsMask mask)
        {
            if ((mask & ShapeElementsMask.Ports) != 0 && ports == null) ports = new NPortCollection { ParentNode = this };
            if ((mask & ShapeElementsMask.Labels) != 0 && labels == null) labels = new NLabelCollection { ParentNode = this };
        }

        public void DestroyShapeElements(ShapeElementsMask mask)
        {
            if ((mask & ShapeElementsMask.Ports) != 0) ports = null;
            if ((mask & ShapeElementsMask.Labels) != 0) labels = null;
        }

        /// <summary>Sets the bounds to the union of the primitives' bounds.</summary>
        public void UpdateModelBounds()
        {
            var models = Primitives.Nodes.OfType<NModel>().ToList();
            if (models.Count == 0) return;
            float left = models.Min(m => m.Bounds.Left), top = models.Min(m => m.Bounds.Top);
            base.Bounds = new NRectangleF(left, top, models.Max(m => m.Bounds.Right) - left, models.Max(m => m.Bounds.Bottom) - top);
        }

        /// <summary>Moving or resizing the shape moves and scales its primitives with it.</summary>
        public override NRectangleF Bounds
        {
            get => base.Bounds;
            set
            {
                var old = base.Bounds;
                if (old.Width > 0 && old.Height > 0)
                    foreach (var model in Primitives.Nodes.OfType<NModel>())
                    {
                        var b = model.Bounds;
                        float sx = value.Width / old.Width, sy = value.Height / old.Height;
                        model.Bounds = new NRectangleF(value.X + (b.X - old.X) * sx, value.Y + (b.Y - old.Y) * sy, b.Width * sx, b.Height * sy);
                    }
                base.Bounds = value;
            }
        }

        /// <summary>Moves this shape's primitives into the target shape.</summary>
        public void Compose(NShape target)
        {
            foreach (var primitive in Primitives.Nodes.ToList())
            {
                Primitives.RemoveChild(primitive);
                target.Primitives.AddChild(primitive);
            }
            target.UpdateModelBounds();
        }

        /// <summary>Paints the primitives, or the bounds when there are none, then the labels.</summary>
        public override void Paint(NPaintContext context)
        {
            var primitives = Primitives.Nodes.OfType<NDiagramElement>().ToList();
            if (primitives.Count == 0) DrawOutline(context.Graphics);
            foreach (var primitive in primitives) primitive.Paint(context);
            if (labels != null)
                foreach (var label in labels.Nodes.OfType<NDiagramElement>()) label.Paint(context);
        }

        public bool CanBringForward() => ParentNode is NElementCollection owner && owner.IndexOfChild(this) < owner.ChildrenCount - 1;

        public void BringToFront()
        {
            if (!(ParentNode is NElementCollection owner)) return;
            owner.RemoveChild(this);
            owner.AddChild(this);
        }
    }

    [Serializable]
    public class NCompositeShape : NShape
    {
    }

    [Serializable]
    public class NRectangleShape : NShape
    {
        public NRectangleShape() { }
        public NRectangleShape(float x, float y, float width, float height) { Bounds = new NRectangleF(x, y, width, height); }
    }

    [Serializable]
    public class NGroup : NShape
    {
        public NGroup() { Shapes.ParentNode = this; }
        public NShapeCollection Shapes { get; } = new NShapeCollection();

        public override void Paint(NPaintContext context)
        {
            foreach (var shape in Shapes.Nodes.OfType<NDiagramElement>()) shape.Paint(context);
        }
    }

    /// <summary>A shape drawn through points; connectors are path shapes whose plugs join ports.</summary>
    [Serializable]
    public class NPathShape : NShape
    {
        private NPointF[] points = new NPointF[0];

        public NPathShape()
        {
            StartPlug = new NPlug { ParentNode = this, Name = "StartPlug" };
            EndPlug = new NPlug { ParentNode = this, Name = "EndPlug" };
        }

        public NPointF[] Points
        {
            get => points;
            set { points = value ?? new NPointF[0]; UpdateBoundsFromPoints(); }
        }

        public NPlug StartPlug { get; }
        public NPlug EndPlug { get; }

        public NPointF StartPoint { get => points.Length > 0 ? points[0] : Location; set => SetPoint(0, value); }
        public NPointF EndPoint { get => points.Length > 0 ? points[points.Length - 1] : Location; set => SetPoint(Math.Max(0, points.Length - 1), value); }
        public NPointF ModelStartPoint => StartPoint;
        public NPointF ModelEndPoint => EndPoint;
        public NPointF ModelPinPoint => points.Length > 0 ? points[points.Length / 2] : Center;

        public NShape FromShape => StartPlug.InwardPort?.ParentNode?.ParentNode as NShape;
        public NShape ToShape => EndPlug.InwardPort?.ParentNode?.ParentNode as NShape;

        public override void Translate(float dx, float dy)
        {
            points = points.Select(p => new NPointF(p.X + dx, p.Y + dy)).ToArray();
            UpdateBoundsFromPoints();
        }

        public override void Paint(NPaintContext context)
        {
            if (points.Length < 2) return;
            using (var pen = new Pen(Style?.StrokeStyle?.Color ?? Color.Black, Style?.StrokeStyle?.Width.Value ?? 1))
                context.Graphics.DrawLines(pen, points.Select(p => p.ToPointF()).ToArray());
        }

        public override bool HitTest(NPointF point)
        {
            for (int i = 1; i < points.Length; i++)
            {
                var r = new NRectangleF(Math.Min(points[i - 1].X, points[i].X) - 3, Math.Min(points[i - 1].Y, points[i].Y) - 3,
                    Math.Abs(points[i].X - points[i - 1].X) + 6, Math.Abs(points[i].Y - points[i - 1].Y) + 6);
                if (r.Contains(point)) return true;
            }
            return false;
        }

        private void SetPoint(int index, NPointF point)
        {
            if (points.Length == 0) points = new[] { point, point };
            points[index] = point;
            UpdateBoundsFromPoints();
        }

        internal void UpdateBoundsFromPoints()
        {
            if (points.Length == 0) return;
            float left = points.Min(p => p.X), top = points.Min(p => p.Y);
            base.Bounds = new NRectangleF(left, top, points.Max(p => p.X) - left, points.Max(p => p.Y) - top);
        }

        /// <summary>Lays the path out as a step line between its plugs' ports.</summary>
        public virtual void Reflex()
        {
            var start = StartPlug.InwardPort?.Location ?? StartPoint;
            var end = EndPlug.InwardPort?.Location ?? EndPoint;
            float middle = start.X + (end.X - start.X) / 2;
            Points = new[] { start, new NPointF(middle, start.Y), new NPointF(middle, end.Y), end };
        }
    }

    [Serializable]
    public class NStepConnector : NPathShape
    {
        private float middleControlPointOffset;

        /// <summary>How far from the start point the middle segment runs; a connected connector is laid out again.</summary>
        public float MiddleControlPointOffset
        {
            get => middleControlPointOffset;
            set
            {
                middleControlPointOffset = value;
                if (StartPlug.InwardPort != null && EndPlug.InwardPort != null) Reflex();
            }
        }

        public override void Reflex()
        {
            if (middleControlPointOffset == 0) { base.Reflex(); return; }
            var start = StartPlug.InwardPort?.Location ?? StartPoint;
            var end = EndPlug.InwardPort?.Location ?? EndPoint;
            float middle = start.X + middleControlPointOffset;
            Points = new[] { start, new NPointF(middle, start.Y), new NPointF(middle, end.Y), end };
        }
    }

    [Serializable]
    public class NStep3Connector : NStepConnector
    {
        public NStep3Connector() { }
        /// <summary>
        /// horizontal, middlePercent and reverse are ignored and only the offset is kept, unlike
        /// the Nevron connector, which lays itself out from them.
        /// </summary>
        public NStep3Connector(bool horizontal, float middlePercent, float middleOffset, bool reverse) { MiddleControlPointOffset = middleOffset; }
    }

    public enum CompassDirection { Right, RightTop, Top, LeftTop, Left, LeftBottom, Bottom, RightBottom }

    /// <summary>A point of a shape that plugs connect to.</summary>
    [Serializable]
    public class NPort : NDiagramElement
    {
        public NNodeList Plugs { get; } = new NNodeList();

        public NShape Shape => ParentNode?.ParentNode as NShape;

        public virtual NPointF Location => Shape?.Center ?? NPointF.Empty;
    }

    /// <summary>A port at an offset from the shape's centre, in percents of its half size.</summary>
    [Serializable]
    public class NRotatedBoundsPort : NPort
    {
        public NRotatedBoundsPort() { }
        public NRotatedBoundsPort(NContentAlignment offset) { Offset = offset; }
        public NContentAlignment Offset { get; set; }

        public override NPointF Location
        {
            get
            {
                var shape = Shape;
                if (shape == null) return NPointF.Empty;
                var b = shape.Bounds;
                // Shapes here have no rotation, so this uses the plain bounds. The Nevron port
                // follows the shape's rotated bounds.
                return new NPointF(b.X + b.Width / 2 * (1 + Offset.H / 100), b.Y + b.Height / 2 * (1 + Offset.V / 100));
            }
        }
    }

    /// <summary>An end of a connector; connecting it joins the port.</summary>
    [Serializable]
    public class NPlug : NDiagramElement
    {
        public NPort InwardPort { get; private set; }

        public bool Connect(NPort port)
        {
            Disconnect();
            InwardPort = port;
            port.Plugs.Add(this);
            (ParentNode as NPathShape)?.Reflex();
            return true;
        }

        public void Disconnect()
        {
            InwardPort?.Plugs.Remove(this);
            InwardPort = null;
        }
    }

    [Serializable]
    public class NLabel : NDiagramElement
    {
        private string text;

        public string Text
        {
            get => text;
            set { text = value; PropertyChanged?.Invoke(new NNodePropertyEventArgs(this, nameof(Text))); OnChanged(); }
        }

        [field: NonSerialized] public event NNodePropertyEventHandler PropertyChanged;

        public NShape Shape => ParentNode?.ParentNode as NShape;

        /// <summary>Writes the text in the middle of the shape.</summary>
        public override void Paint(NPaintContext context)
        {
            var shape = Shape;
            if (shape == null || string.IsNullOrEmpty(text)) return;
            // Always black in the default system font, ignoring the style, unlike Nevron labels,
            // which are drawn with their text style.
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                context.Graphics.DrawString(text, SystemFonts.DefaultFont, Brushes.Black, shape.Bounds.ToRectangleF(), format);
        }
    }

    [Serializable]
    public class NBoundsLabel : NLabel
    {
        public NBoundsLabel() { }
        public NBoundsLabel(string text, Guid anchorUniqueId, NMargins margins) { Text = text; AnchorUniqueId = anchorUniqueId; Margins = margins; }
        public Guid AnchorUniqueId { get; set; }
        public NMargins Margins { get; set; }
    }
}
