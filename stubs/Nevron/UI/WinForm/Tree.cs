// Stand-in for Nevron UI.WinForm.Controls: the tree view and its items on the Windows Forms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Nevron.GraphicsCore;

namespace Nevron.UI.WinForm.Controls
{
    public enum ItemCheckState { Unchecked, Checked, Indeterminate }

    public enum ItemTextProcessMode { Text, Markup, TextAndHtml }

    public enum NLightUIItemNotifyType { SelectionChanged }

    public enum ItemDragDropMode { None, Move, Copy, CopyMove }

    public enum ItemSelectionMode { Single, Many, Multiple }

    public enum ItemBackgroundMode { Default, Reverse }

    public enum NLightUINotifyCode { None, ItemSelecting, ItemSelected, ItemDoubleClick }

    [Flags]
    public enum NLightUIListViewDragDropEffect { None = 0, Copy = 1, Move = 2, Link = 4 }

    /// <summary>The effect of dragging an item: Copy places it beside the target, Link copies it, Move puts it into the target.</summary>
    public struct ItemDragDropEffect
    {
        private readonly int value;
        private ItemDragDropEffect(int value) { this.value = value; }
        public static readonly ItemDragDropEffect None = new ItemDragDropEffect(0);
        public static readonly ItemDragDropEffect CopyEx = new ItemDragDropEffect(3);
        public bool HasFlag(Enum flag) => (value & Convert.ToInt32(flag)) != 0;
        public static implicit operator DragDropEffects(ItemDragDropEffect e) => (DragDropEffects)e.value;
        public static implicit operator NLightUIListViewDragDropEffect(ItemDragDropEffect e) => (NLightUIListViewDragDropEffect)e.value;
        public static implicit operator ItemDragDropEffect(DragDropEffects e) => new ItemDragDropEffect((int)e);
    }

    /// <summary>An item of a tree or list.</summary>
    public interface NLightUIItem
    {
        string Text { get; set; }
        object Tag { get; set; }
        NTreeNode Parent { get; }
        NTreeNodeCollection OwnerCollection { get; }
        T GetDataBoundItem<T>() where T : class;
    }

    public class NLightUIItemComparer : IComparer
    {
        public virtual int Compare(object x, object y) => CompareCore(x as NLightUIItem, y as NLightUIItem);
        protected virtual int CompareCore(NLightUIItem item1, NLightUIItem item2) => string.Compare(item1?.Text, item2?.Text, StringComparison.CurrentCulture);
    }

    public delegate void NLightUIItemDragDropEventHandler(object sender, NLightUIItemDragDropEventArgs e);

    public class NLightUIItemDragDropEventArgs : EventArgs
    {
        public NLightUIItemDragDropEventArgs(Control control, NLightUIItem item, NPoint mousePosition, MouseButtons button)
        {
            Control = control; Item = item; MousePosition = mousePosition; Button = button;
        }
        public Control Control { get; }
        public NLightUIItem Item { get; }
        public NLightUIItem DragOverItem { get; private set; }
        public NPoint MousePosition { get; }
        public MouseButtons Button { get; }
        public ItemDragDropEffect Effect { get; set; }
        public Cursor Cursor { get; set; }
        public bool Handled { get; set; }
        public bool Canceled { get; set; }
        public void SetDragOverItem(NLightUIItem item) => DragOverItem = item;
    }

    public delegate void NLightUIItemNotifyEventHandler(object sender, NLightUIItemNotifyData data);

    public class NLightUIItemNotifyData
    {
        public NLightUIItemNotifyData(NLightUIItem sender, NLightUIItemNotifyType notifyType) { Sender = sender; NotifyType = notifyType; }
        public NLightUIItemNotifyData(NLightUIItem sender, NLightUINotifyCode notifyCode) { Sender = sender; NotifyCode = notifyCode; }
        public NLightUIItem Sender { get; }
        public NLightUIItemNotifyType NotifyType { get; }
        public NLightUINotifyCode NotifyCode { get; }
        public bool Handled { get; set; }
    }

    /// <summary>Nodes of a tree node or of the tree itself.</summary>
    public class NTreeNodeCollection : IEnumerable
    {
        private readonly TreeNodeCollection inner;
        private readonly Func<NTreeViewEx> host;
        internal NTreeNodeCollection(TreeNodeCollection inner, Func<NTreeViewEx> host, object owner) { this.inner = inner; this.host = host; Owner = owner; }
        /// <summary>The node or tree whose nodes these are.</summary>
        public object Owner { get; }
        public NTreeNode FirstVisible => inner.Count > 0 ? inner[0] as NTreeNode : null;
        public void Suspend() => host()?.BeginUpdate();
        public void Resume() => host()?.EndUpdate();
        public int Count => inner.Count;
        public NTreeNode this[int index] => (NTreeNode)inner[index];
        public int Add(NTreeNode node) { var index = inner.Add(node); host()?.ProcessItemInserted(node); return index; }
        public void AddRange(NTreeNode[] nodes) { foreach (var node in nodes) Add(node); }
        public void Insert(int index, NTreeNode node) { inner.Insert(index, node); host()?.ProcessItemInserted(node); }
        public void Remove(NTreeNode node) => inner.Remove(node);
        public void RemoveAt(int index) => inner.RemoveAt(index);
        public int IndexOf(NLightUIItem node) => node is TreeNode treeNode ? inner.IndexOf(treeNode) : -1;
        public bool Contains(NTreeNode node) => inner.Contains(node);
        public void Clear() => inner.Clear();
        public IEnumerator GetEnumerator() => inner.GetEnumerator();
    }

    [Serializable]
    public class NTreeNode : TreeNode, NLightUIItem, IDisposable
    {
        private string text;
        private ItemTextProcessMode textProcessMode;

        public NTreeNode() { }

        public NTreeNode(string text) { Text = text; }

        /// <summary>The text as set; markup is left out of what the tree shows.</summary>
        public new virtual string Text
        {
            get => text ?? base.Text;
            set { text = value; base.Text = Shown(value); }
        }

        public ItemTextProcessMode TextProcessMode
        {
            get => textProcessMode;
            set { textProcessMode = value; base.Text = Shown(text); }
        }

        public new NTreeNodeCollection Nodes => new NTreeNodeCollection(base.Nodes, () => Host, this);

        public new NTreeNode Parent => base.Parent as NTreeNode;

        public NTreeViewEx Host => TreeView as NTreeViewEx;

        public NTreeNodeCollection OwnerCollection => Parent?.Nodes ?? Host?.Nodes;

        public bool Selected
        {
            get => TreeView != null && TreeView.SelectedNode == this;
            set
            {
                if (TreeView == null) return;
                if (value) TreeView.SelectedNode = this;
                else if (TreeView.SelectedNode == this) TreeView.SelectedNode = null;
            }
        }

        public ItemCheckState CheckState
        {
            get => Checked ? ItemCheckState.Checked : ItemCheckState.Unchecked;
            set => Checked = value == ItemCheckState.Checked;
        }

        public new NContextMenu ContextMenu { get => ContextMenuStrip as NContextMenu; set => ContextMenuStrip = value; }

        public Image Image { get; set; }
        public NSize ImageSize { get; set; }
        public ContentAlignment ImageAlign { get; set; }
        public NTooltipInfo TooltipInfo { get; } = new NTooltipInfo();

        public T GetDataBoundItem<T>() where T : class => Tag as T;

        public void Dispose() => Dispose(true);

        /// <summary>Takes the node out of its tree.</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && (TreeView != null || base.Parent != null))
                Remove();
        }

        private string Shown(string value)
            => value == null || textProcessMode == ItemTextProcessMode.Text ? value
                : Regex.Replace(Regex.Replace(value, "<br\\s*/?>", " "), "<[^>]*>", string.Empty);
    }

    /// <summary>Tree view of NTreeNode items; dragging a node onto another moves it through ApplyDragDrop.</summary>
    public class NTreeViewEx : TreeView
    {
        private static readonly string DragFormat = typeof(NTreeNode).FullName;

        public NTreeViewEx()
        {
            HideSelection = false;
            AllowDrop = true;
        }

        public new NTreeNodeCollection Nodes => new NTreeNodeCollection(base.Nodes, () => this, this);

        public NTreeNode[] SelectedNodes => SelectedNode is NTreeNode node ? new[] { node } : new NTreeNode[0];

        public Rectangle ViewRectangle => ClientRectangle;

        public bool ShowDragDropHints { get; set; }
        public bool EnableDragDropAutoScroll { get; set; }
        public ItemDragDropMode ItemDragDropMode { get; set; }
        public ItemSelectionMode SelectionMode { get; set; }
        public ItemBackgroundMode ItemBackgroundMode { get; set; }
        public NDrawInfo StrokeInfo { get; } = new NDrawInfo();

        /// <summary>Expands the nodes at the given depth, and their subtrees too if asked.</summary>
        public void Expand(int level, bool all)
        {
            foreach (var node in Nodes.Cast<NTreeNode>().SelectMany(root => Level(root, level)))
                if (all) node.ExpandAll(); else node.Expand();
        }

        private static IEnumerable<NTreeNode> Level(NTreeNode node, int level)
            => level == 0 ? new[] { node } : node.Nodes.Cast<NTreeNode>().SelectMany(child => Level(child, level - 1));

        protected NVScrollBar VScroll { get; } = new NVScrollBar();

        protected NHScrollBar HScroll { get; } = new NHScrollBar();

        public event NLightUIItemDragDropEventHandler ItemBeginDrag;
        public new event NLightUIItemDragDropEventHandler ItemDrag;
        public event NLightUIItemDragDropEventHandler ItemDragAction;
        public event NLightUIItemNotifyEventHandler ItemNotify;

        public void Suspend() => BeginUpdate();

        public void Resume(bool layout) => EndUpdate();

        public Rectangle GetItemRect(NLightUIItem item) => item is TreeNode node ? node.Bounds : Rectangle.Empty;

        /// <summary>The shown node whose row holds the given y, or null.</summary>
        public NTreeNode VisibleNodeFromY(int y)
        {
            for (var node = TopNode; node != null; node = node.NextVisibleNode)
                if (y >= node.Bounds.Top && y < node.Bounds.Bottom)
                    return node as NTreeNode;
            return null;
        }

        public void RaiseItemNotify(NLightUIItemNotifyData data) => ItemNotify?.Invoke(this, data);

        private bool dragging;

        /// <summary>True while a node drag started here is in progress.</summary>
        public bool IsDragDrop() => dragging;

        protected internal virtual void ProcessItemInserted(NLightUIItem item) { }

        protected virtual void ProcessItemDrag(NLightUIItemDragDropEventArgs e)
        {
            ItemBeginDrag?.Invoke(this, e);
            if (!e.Handled) ItemDrag?.Invoke(this, e);
        }

        /// <summary>Moves or copies the dragged node beside (Copy) or into (otherwise) the node it is dropped on.</summary>
        protected virtual void ApplyDragDrop(NLightUIItemDragDropEventArgs e)
        {
            if (!(e.DragOverItem is NTreeNode target) || !(e.Item is NTreeNode source) || ReferenceEquals(source, target))
                return;
            DragDropEffects effect = e.Effect;
            var node = (effect & DragDropEffects.Link) != 0 ? (NTreeNode)source.Clone() : source;
            if (node == source) source.Remove();
            if ((effect & DragDropEffects.Copy) != 0)
            {
                var owner = target.OwnerCollection;
                owner.Insert(Math.Max(0, owner.IndexOf(target)), node);
            }
            else
                target.Nodes.Add(node);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            if (!(e.Item is NTreeNode node)) return;
            var args = NewArgs(node, PointToClient(Cursor.Position), e.Button);
            args.Effect = DragDropEffects.Move;
            ProcessItemDrag(args);
            if (args.Handled || args.Canceled || (DragDropEffects)args.Effect == DragDropEffects.None) return;
            dragging = true;
            try { DoDragDrop(new DataObject(DragFormat, node), DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link); }
            finally { dragging = false; }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            var args = DragArgs(drgevent);
            if (args == null) return;
            ItemDragAction?.Invoke(this, args);
            drgevent.Effect = args.Canceled || args.DragOverItem == null ? DragDropEffects.None : (DragDropEffects)args.Effect;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            var args = DragArgs(drgevent);
            if (args == null) return;
            ItemDragAction?.Invoke(this, args);
            if (!args.Canceled && args.DragOverItem != null)
                ApplyDragDrop(args);
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            var data = new NLightUIItemNotifyData(e.Node as NTreeNode, NLightUINotifyCode.ItemSelecting);
            RaiseItemNotify(data);
            e.Cancel |= data.Handled;
            base.OnBeforeSelect(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            RaiseItemNotify(new NLightUIItemNotifyData(e.Node as NTreeNode, NLightUINotifyCode.ItemSelected));
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            RaiseItemNotify(new NLightUIItemNotifyData(e.Node as NTreeNode, NLightUINotifyCode.ItemDoubleClick));
        }

        private NLightUIItemDragDropEventArgs DragArgs(DragEventArgs drgevent)
        {
            if (!(drgevent.Data.GetData(DragFormat) is NTreeNode source)) return null;
            var point = PointToClient(new Point(drgevent.X, drgevent.Y));
            var args = NewArgs(source, point, MouseButtons.Left);
            args.SetDragOverItem(VisibleNodeFromY(point.Y));
            var key = drgevent.KeyState;
            // Ctrl (8) copies the node; Shift (4) places it beside the target; else it goes into the target.
            args.Effect = (key & 8) != 0 ? DragDropEffects.Link : (key & 4) != 0 ? DragDropEffects.Copy : DragDropEffects.Move;
            return args;
        }

        private NLightUIItemDragDropEventArgs NewArgs(NTreeNode node, Point point, MouseButtons button)
            => new NLightUIItemDragDropEventArgs(this, node, new NPoint(point.X, point.Y), button);
    }
}
