// Stand-in for Nevron Diagram.WinForm tools: mouse and key handlers of a view; the move tool drags the selection.
using System;
using System.Linq;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    public class NTool
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        public NController Controller { get; internal set; }
        public NView View => Controller?.View;
        public NDocument Document => View?.Document;

        public virtual bool ProcessMouseDown(MouseEventArgs e) => false;
        public virtual bool ProcessMouseMove(MouseEventArgs e) => false;
        public virtual bool ProcessMouseUp(MouseEventArgs e) => false;
        public virtual bool ProcessMouseEnter(EventArgs e) => false;
        public virtual bool ProcessDoubleClick(EventArgs e) => false;
        public virtual bool ProcessKeyDown(KeyEventArgs e) => false;
    }

    public enum MoveToolMode { Global, Local }

    /// <summary>Drags the selected shapes with the left mouse button.</summary>
    public class NMoveTool : NTool
    {
        private NPointF last;
        private bool moving;

        public bool AllowDuplication { get; set; } = true;
        public MoveToolMode Mode { get; set; }

        public override bool ProcessMouseDown(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || View.Selection.Nodes.Count == 0) return false;
            last = View.SceneToWorld.InvertPoint(new NPointF(e.Location));
            moving = true;
            StartMove();
            return false;
        }

        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            if (!moving || (e.Button & MouseButtons.Left) == 0) return false;
            Move();
            return true;
        }

        public override bool ProcessMouseUp(MouseEventArgs e)
        {
            if (!moving) return false;
            moving = false;
            EndMove(true);
            return false;
        }

        protected virtual void StartMove() { }

        /// <summary>Moves the selected models by the mouse movement since the last call.</summary>
        protected virtual void Move()
        {
            var point = View.SceneToWorld.InvertPoint(new NPointF(View.PointToClient(Cursor.Position)));
            float dx = point.X - last.X, dy = point.Y - last.Y;
            last = point;
            foreach (var model in View.Selection.Nodes.OfType<NModel>().Where(m => (m.Protection.Mask & AbilitiesMask.ProtectMove) == 0))
                model.Translate(dx, dy);
            View.Invalidate();
        }

        protected virtual void EndMove(bool commit) => Document?.OnModified(Document);
    }
}
