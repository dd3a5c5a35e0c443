// Stand-in for Nevron Diagram.WinForm library browser: groups of masters shown in a list; a master drags out as NLibraryDataObject.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.Dom;
using Nevron.GraphicsCore;

namespace Nevron.Diagram.WinForm
{
    /// <summary>A row of a library view.</summary>
    public class NLibraryViewItem : INNode
    {
        internal NLibraryViewItem(NMaster master) { Master = master; }
        public NMaster Master { get; }
        public string Name { get => Master.Name; set => Master.Name = value; }
        public INNode ParentNode => Master.ParentNode;
        public object Tag { get => Master.Tag; set => Master.Tag = value; }
    }

    /// <summary>A library view lists its document's masters, one row each.</summary>
    public class NLibraryView : NView
    {
        private const int RowHeight = 36;

        public NLibraryView()
        {
            ReplaceTool(NDWFR.ToolLibraryMove, new NLibraryMoveTool(), true);
        }

        private IList<NMaster> Masters => Document == null ? new List<NMaster>() : Document.Nodes.OfType<NMaster>().ToList();

        /// <summary>The row under the point, as a library view item.</summary>
        public override NNodeList HitTestViewContent(Point devicePoint, int tolerance, Nevron.Filters.INFilter filter)
        {
            int index = devicePoint.Y / RowHeight;
            var masters = Masters;
            var list = new NNodeList();
            if (index >= 0 && index < masters.Count) list.Add(new NLibraryViewItem(masters[index]));
            return list;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int y = 0;
            foreach (var master in Masters)
            {
                if (Selection.Nodes.Contains(master)) e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, y, Width, RowHeight);
                if (master.IconImage != null) e.Graphics.DrawImage(master.IconImage, 2, y + 2, 32, 32);
                TextRenderer.DrawText(e.Graphics, master.Name, Font, new Rectangle(38, y, Width - 38, RowHeight), ForeColor, TextFormatFlags.VerticalCenter);
                y += RowHeight;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            Controller.MouseInfo.DevicePoint = e.Location;
            Selection.SingleSelect((HitTestViewContent(e.Location, 1, null).FirstOrDefault() as NLibraryViewItem)?.Master);
            foreach (var tool in Controller.Tools.Where(tool => tool.Enabled).ToArray())
                if (tool.ProcessMouseDown(e)) break;
        }
    }

    /// <summary>Drags the selected master out of the library view.</summary>
    public class NLibraryMoveTool : NMoveTool
    {
        public override bool ProcessMouseMove(MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == 0 || View.Selection.Nodes.Count == 0) return false;
            StartMove();
            View.DoDragDrop(new NLibraryDataObject(new NNodeList(View.Selection.Nodes)), AllowDuplication ? DragDropEffects.Copy : DragDropEffects.Move);
            EndMove(false);
            return true;
        }

        public override bool ProcessDoubleClick(EventArgs e) => false;
        public override bool ProcessKeyDown(KeyEventArgs e) => false;
    }

    public class NLibraryGroup
    {
        internal NLibraryGroup(NLibraryDocument document) { View = new NLibraryView { Document = document, Dock = DockStyle.Fill }; }
        public string Name { get; set; }
        public Image Image { get; set; }
        public Image SmallImage { get; set; }
        public NLibraryView View { get; }
    }

    /// <summary>Library groups, one tab each.</summary>
    public class NLibraryBrowser : TabControl
    {
        public NLibraryGroup OpenLibraryGroup(NLibraryDocument document)
        {
            var group = new NLibraryGroup(document);
            var page = new TabPage();
            page.Controls.Add(group.View);
            TabPages.Add(page);
            page.Enter += (s, e) => page.Text = group.Name;
            page.Text = document.Title;
            return group;
        }
    }
}
