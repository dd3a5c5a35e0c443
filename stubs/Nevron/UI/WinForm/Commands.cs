// Stand-in for Nevron UI.WinForm.Controls: commands shown as tool strip items of toolbars and menus.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
    public enum CommandStyle { Default, Text, Image, ImageAndText, RadioButton }

    public delegate void CommandEventHandler(object sender, CommandEventArgs e);

    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(NCommand command) { Command = command; }
        public NCommand Command { get; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NImageInfo
    {
        private Image image;
        internal event EventHandler Changed;
        public Image Image { get => image; set { image = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }

    /// <summary>What a command shows: text, image, tooltip, grouping.</summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NCommandProperties
    {
        private string text, tooltipText;
        private bool beginGroup;
        private CommandStyle style;
        internal event EventHandler Changed;

        public NCommandProperties() { ImageInfo.Changed += (s, e) => OnChanged(); }

        public string Text { get => text; set { text = value; OnChanged(); } }
        public string TooltipText { get => tooltipText; set { tooltipText = value; OnChanged(); } }
        public bool TooltipImage { get; set; }
        public bool BeginGroup { get => beginGroup; set { beginGroup = value; OnChanged(); } }
        public CommandStyle Style { get => style; set { style = value; OnChanged(); } }
        public ShowArrowStyle ShowArrowStyle { get; set; }
        public NImageInfo ImageInfo { get; } = new NImageInfo();
        public object Tag { get; set; }

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>A command: raises Click, keeps Checked, Enabled and its properties, and shows as an item of its toolbar or menu.</summary>
    [ToolboxItem(false)]
    public class NCommand : Component
    {
        private readonly List<ToolStripItem> items = new List<ToolStripItem>();
        private bool isChecked, enabled = true;

        public NCommand() : this(new NCommandProperties()) { }

        public NCommand(NCommandProperties properties)
        {
            Properties = properties;
            properties.Changed += (s, e) => UpdateItems();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NCommandProperties Properties { get; }

        public bool Checked { get => isChecked; set { isChecked = value; UpdateItems(); } }

        public bool Enabled { get => enabled; set { enabled = value; UpdateItems(); } }

        /// <summary>The toolbar or menu that shows the command.</summary>
        public Control TopLevelParent { get; internal set; }

        public event CommandEventHandler Click;

        /// <summary>Raised before the command is shown, so handlers can update its state.</summary>
        public event CommandEventHandler QueryUIState;

        public void PerformClick() => OnClick(new CommandEventArgs(this));

        protected virtual void OnClick(CommandEventArgs e) => Click?.Invoke(this, e);

        internal void RaiseQueryUIState() => QueryUIState?.Invoke(this, new CommandEventArgs(this));

        internal ToolStripItem CreateItem(bool inMenu)
        {
            var item = CreateItemCore(inMenu);
            items.Add(item);
            UpdateItem(item);
            return item;
        }

        internal virtual ToolStripItem CreateItemCore(bool inMenu)
        {
            ToolStripItem item = inMenu ? new ToolStripMenuItem() : new ToolStripButton();
            item.Click += (s, e) => PerformClick();
            return item;
        }

        internal virtual void UpdateItem(ToolStripItem item)
        {
            item.Enabled = enabled;
            item.ToolTipText = Properties.TooltipText;
            if (item is ToolStripControlHost)
                return;
            item.Text = Properties.Text;
            item.Image = Properties.ImageInfo.Image;
            item.DisplayStyle = item is ToolStripMenuItem || item.Image == null ? ToolStripItemDisplayStyle.ImageAndText
                : Properties.Style == CommandStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            if (item is ToolStripButton button) button.Checked = isChecked;
            if (item is ToolStripMenuItem menuItem) menuItem.Checked = isChecked;
        }

        private void UpdateItems()
        {
            items.RemoveAll(item => item.IsDisposed);
            foreach (var item in items)
                UpdateItem(item);
        }
    }

    /// <summary>A command that hosts a control in its toolbar.</summary>
    public class NControlHostCommand : NCommand
    {
        private Control hostedControl;

        public Control HostedControl
        {
            get => hostedControl ?? (hostedControl = CreateHostedControl());
            set => hostedControl = value;
        }

        public string ControlText { get => HostedControl.Text; set => HostedControl.Text = value; }

        public int PrefferedWidth { get => HostedControl.Width; set => HostedControl.Width = value; }

        protected virtual Control CreateHostedControl() => new TextBox();

        internal override ToolStripItem CreateItemCore(bool inMenu) => new ToolStripControlHost(HostedControl);
    }

    /// <summary>A combo box in a toolbar; choosing an item raises Click.</summary>
    public class NComboBoxCommand : NControlHostCommand
    {
        private ComboBox Combo => (ComboBox)HostedControl;

        public ComboBox.ObjectCollection Items => Combo.Items;

        public bool Editable
        {
            get => Combo.DropDownStyle != ComboBoxStyle.DropDownList;
            set => Combo.DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
        }

        public NListProperties ListProperties { get; } = new NListProperties();

        public bool Focused => HostedControl.Focused;

        protected override Control CreateHostedControl()
        {
            var combo = new ComboBox { Width = 80 };
            combo.SelectionChangeCommitted += (s, e) => PerformClick();
            return combo;
        }
    }

    /// <summary>Commands of a toolbar or menu; the owner rebuilds its items when they change.</summary>
    public class NCommandCollection : Collection<NCommand>
    {
        internal event EventHandler Changed;

        public void AddRange(IEnumerable<NCommand> commands)
        {
            foreach (var command in commands)
                Items.Add(command);
            OnChanged();
        }

        protected override void InsertItem(int index, NCommand item) { base.InsertItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void SetItem(int index, NCommand item) { base.SetItem(index, item); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }

        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        internal void Fill(ToolStripItemCollection target, Control owner, bool inMenu)
        {
            foreach (var old in target.OfType<ToolStripItem>().ToArray())
            {
                if (old is ToolStripControlHost host) host.Control.Parent?.Controls.Remove(host.Control);
                target.Remove(old);
                if (!(old is ToolStripControlHost)) old.Dispose();
            }
            foreach (var command in this)
            {
                command.TopLevelParent = owner;
                if (command.Properties.BeginGroup && target.Count > 0)
                    target.Add(new ToolStripSeparator());
                target.Add(command.CreateItem(inMenu));
            }
        }
    }

    public class NToolbar : ToolStrip, NControlBase
    {
        public NToolbar()
        {
            Commands.Changed += (s, e) => Commands.Fill(Items, this, false);
        }

        public NPalette Palette { get; } = new NPalette();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public NCommandCollection Commands { get; } = new NCommandCollection();

        public BackgroundType BackgroundType { get; set; }

        public bool HasGripper
        {
            get => GripStyle == ToolStripGripStyle.Visible;
            set => GripStyle = value ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
        }
    }

    public class NContextMenu : ContextMenuStrip
    {
        public NContextMenu()
        {
            Commands.Changed += (s, e) => Commands.Fill(Items, this, true);
        }

        public NCommandCollection Commands { get; } = new NCommandCollection();

        public event CancelEventHandler Showing;

        protected override void OnOpening(CancelEventArgs e)
        {
            foreach (var command in Commands)
                command.RaiseQueryUIState();
            Showing?.Invoke(this, e);
            base.OnOpening(e);
        }
    }

    /// <summary>A named group of commands.</summary>
    public class NCommandContext
    {
        private readonly List<NCommand> commands = new List<NCommand>();
        public NCommandProperties Properties { get; } = new NCommandProperties();
        public NCommand[] GetCommands() => commands.ToArray();
    }
}
