// Stand-in for Nevron docking: panels and document tabs laid out in the host form with plain containers.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Nevron.UI.WinForm.Docking
{
    public interface INDockingPanel
    {
        string Text { get; set; }
    }

    public class NDockingPanelTabInfo
    {
        public Size AutoHideSize { get; set; }
    }

    public class NDockingPanelSizeInfo
    {
        public Size PrefferedSize { get; set; }
    }

    public class NDockingPanelPermissions
    {
        public bool AllowDrag { get; set; } = true;
        public bool AllowFloat { get; set; } = true;
    }

    /// <summary>A panel docked at a side of the host form; closing hides it.</summary>
    public class NDockingPanel : Panel, INDockingPanel
    {
        public NDockingPanelTabInfo TabInfo { get; } = new NDockingPanelTabInfo();
        public NDockingPanelSizeInfo SizeInfo { get; } = new NDockingPanelSizeInfo();
        public NDockingPanelPermissions Permissions { get; } = new NDockingPanelPermissions();

        public void Close() => Hide();
    }

    /// <summary>Lays docking panels at the sides of its form and documents as tabs in the rest.</summary>
    public class NDockManager : Component
    {
        private readonly TabControl documents = new TabControl { Dock = DockStyle.Fill };

        public NDockManager(Control form)
        {
            Form = form;
            form.Controls.Add(documents);
        }

        public Control Form { get; }

        public NUIDocument[] Documents => documents.TabPages.OfType<NUIDocument>().ToArray();

        /// <summary>Shows the panel at the given side, with a splitter between it and the documents.</summary>
        public void AddDockingPanel(NDockingPanel panel, DockStyle dock)
        {
            if (panel.Parent != Form)
            {
                var size = panel.SizeInfo.PrefferedSize;
                if (dock == DockStyle.Left || dock == DockStyle.Right) panel.Width = size.Width > 0 ? size.Width : 200;
                else panel.Height = size.Height > 0 ? size.Height : 150;
                panel.Dock = dock;
                var splitter = new Splitter { Dock = dock };
                panel.VisibleChanged += (s, e) => splitter.Visible = panel.Visible;
                Form.Controls.Add(splitter);
                Form.Controls.Add(panel);
                splitter.BringToFront();
                documents.BringToFront();
            }
            panel.Show();
        }

        public void AddDocument(NUIDocument document)
        {
            documents.TabPages.Add(document);
            documents.SelectedTab = document;
        }

        public void RemoveDocument(NUIDocument document) => documents.TabPages.Remove(document);
    }
}

namespace Nevron.UI.WinForm.Controls
{
    /// <summary>A document tab holding its client control.</summary>
    public class NUIDocument : TabPage
    {
        private Control client;

        public NUIDocument() { }

        public NUIDocument(string text, Control client) : this() { Text = text; Client = client; }

        public Control Client
        {
            get => client;
            set
            {
                if (client != null) Controls.Remove(client);
                client = value;
                if (value == null) return;
                value.Dock = DockStyle.Fill;
                Controls.Add(value);
            }
        }
    }
}
