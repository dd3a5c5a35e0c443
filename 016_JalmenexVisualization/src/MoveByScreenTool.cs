/*
 * Drags the selected shapes in a diagram view while each shape keeps its grab offset from the
 * cursor. StartMove records, for every selected shape, the offset from the cursor's world position
 * to the shape's center and opens a history transaction. Move re-applies those offsets to the
 * current cursor so the document can check each shape against drop targets. EndMove clears the
 * offsets, resets the document's hover area and commits the history. The offset dictionary is the
 * only state shared between these steps, so Move checks nothing until StartMove has filled it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.GraphicsCore;
using Nevron.Presentation;
using Nevron.Dom;
using System.Windows.Forms;

using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.History;
using Nevron.Diagram.NMeta;
using Nevron.UI.Property;
using Nevron.UI;
using Nevron.Collections;

namespace Jalmenex.Visualization
{
	/// <summary>
	/// Interactive tool for moving screen elements.
	/// </summary>
	sealed internal class MoveByScreenTool : NMoveTool
	{
        /// <summary>
        /// Keyed by selected shape; each value is the shape's center minus the cursor position, in
        /// world coordinates, taken at drag start.
        /// </summary>
        Dictionary<INNode, NSizeF> offsetElements;

        internal MoveByScreenTool()
            : base()
        {
            AllowDuplication = false;
            offsetElements = new Dictionary<INNode, NSizeF>();
            Mode = MoveToolMode.Local;
        }
       
        protected override void Move()
        {
            System.Drawing.Point e = View.PointToClient(Cursor.Position);
            ScreenDrawingDocument doc = (ScreenDrawingDocument)Document;

            foreach (BaseElement _element in View.Selection.Nodes.ToArray(typeof(BaseElement)))
            {  
                NSizeF size;
                // Nodes not recorded at StartMove are skipped. For example, an offset of (20,10)
                // with the cursor now at world point (120,60) gives (140,70), the point passed to
                // the drop check.
                if (offsetElements.TryGetValue(_element, out size))
                {
                    NPointF pt = this.View.SceneToWorld.InvertPoint(new NPointF(e));
                    pt.Translate(size.Width, size.Height);
                    doc.CheckDragDrop(pt, _element);
                }
            }

            View.Refresh();
            base.Move();
        }
        
        protected override void EndMove(bool commit)
        {
            base.EndMove(commit);
            offsetElements.Clear();
            ScreenDrawingDocument doc = Document as ScreenDrawingDocument;
            doc.ResetHoverArea();
            View.Refresh();
            IHistoryService _historyService = Document as IHistoryService;
            if (_historyService != null)
                _historyService.HistoryService.Commit();
        }

        protected override void StartMove()
        {
            // Discards offsets left from any earlier drag before new ones are recorded.
            offsetElements.Clear();

            // setup Drag Context
            System.Drawing.Point e = View.PointToClient(Cursor.Position);
            // The client point is mapped back through the scene-to-world transform so the offsets
            // share the coordinate space of the shape centers.
            NPointF _worldMousePos = this.View.SceneToWorld.InvertPoint(new NPointF(e));
            
            foreach (INNode node in View.Selection.Nodes)
            {
                NShape shape = node as NShape;
                if (shape != null)
                {
                    offsetElements[shape] = new NSizeF(
                        shape.Center.X - _worldMousePos.X,
                        shape.Center.Y - _worldMousePos.Y);
                    System.Diagnostics.Trace.WriteLine(offsetElements[shape]);
                }
            }
            
            IHistoryService _historyService = Document as IHistoryService;
            if (_historyService != null)
                _historyService.HistoryService.StartTransaction(new GroupAction("Move element", Document));
            
            base.StartMove();
        }

        //Process the mouse move event
        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            return base.ProcessMouseMove(e);
        }
        public override bool ProcessMouseEnter(EventArgs e)
        {
            return base.ProcessMouseEnter(e);
        }
    }
}
