/*
 * User control with a title strip that holds a single toolbar, a thin separator line and a content
 * area for at most one control. Setting Toolbar stores the control in the toolbar's Tag.
 * GetPanelCommands reads that Tag to find the panel from any command on the toolbar.
 * PanelFocusedBehavior uses PanelTitle and Toolbar to recolour the title and route focus.
 */
using System.Windows.Forms;
using System.Drawing;
using Nevron.UI.WinForm.Controls;
using System.ComponentModel;
namespace Jalmenex.ExternalInterfaces
{
    public class PanelCommands : UserControl
    {
        #region WindowsFormsDesigner
        private IContainer components;
        private NUIPanel nuiPanel1;
        private NLineControl nLineControl1;
        private Panel panel1;
        #endregion
        public PanelCommands()
        {
            this.InitializeComponent();
        }
        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public NToolbar Toolbar
        {
            get
            {
                // Returns null when the title is empty or its first control is not an NToolbar.
                if (nuiPanel1.Controls.Count <= 0)
                {
                    return null;
                }
                return nuiPanel1.Controls[0] as NToolbar;
            }
            set
            {
                // Any earlier toolbar is removed first, so the title holds only the new one.
                nuiPanel1.Controls.Clear();
                nuiPanel1.Controls.Add(value);
                value.Tag = this;
                this.Invalidate();
            }
        }
        /// <summary>
        /// The designer calls this by naming convention to decide whether Toolbar is written out,
        /// so only a non-null toolbar is serialized.
        /// </summary>
        public bool ShouldSerializeToolbar()
        {
            return Toolbar != null;
        }
        public static PanelCommands GetPanelCommands(NCommand command)
        {
            // Returns null when the command's top-level parent is not a toolbar, or when that
            // toolbar's Tag holds no PanelCommands.
            var toolbar = command.TopLevelParent as NToolbar;
            if (toolbar == null)
            {
                return null;
            }
            return toolbar.Tag as PanelCommands;
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Control Content
        {
            get
            {
                if (panel1.Controls.Count <= 0)
                {
                    return null;
                }
                return panel1.Controls[0];
            }
            set
            {
                // Assigning the control already shown does nothing. Null clears the content area
                // and adds nothing.
                if (panel1.Controls.IndexOf(value) >= 0)
                {
                    return;
                }
                if (panel1.Controls.Count > 0)
                {
                    panel1.Controls.Clear();
                }
                if (value != null)
                {
                    panel1.Controls.Add(value);
                }
            }
        }
        [Browsable(false)]
        public NUIPanel PanelTitle
        {
            get { return nuiPanel1; }
        }
        public void SetDoubleBuffered(bool value)
        {
            this.DoubleBuffered = value;
            // Double buffering is also applied to the inner content panel.
            panel1.SetDoubleBuffered(value);
        }
        private Color _borderColor;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Layout: the title is docked on top at 26 px, the line below it at 2 px, and panel1 fills
        /// the rest. Controls are added fill-first, so the two Top strips take their space before
        /// panel1 fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
            this.nLineControl1 = new Nevron.UI.WinForm.Controls.NLineControl();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // nuiPanel1
            // 
            this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Double;
            this.nuiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nuiPanel1.Location = new System.Drawing.Point(0, 0);
            this.nuiPanel1.Name = "nuiPanel1";
            this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Silver;
            this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.RotationLeft;
            this.nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nuiPanel1.Size = new System.Drawing.Size(133, 26);
            this.nuiPanel1.TabIndex = 0;
            this.nuiPanel1.Text = "nuiPanel1";
            // 
            // nLineControl1
            // 
            this.nLineControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nLineControl1.Location = new System.Drawing.Point(0, 26);
            this.nLineControl1.Name = "nLineControl1";
            this.nLineControl1.Size = new System.Drawing.Size(133, 2);
            this.nLineControl1.Text = "nLineControl1";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 28);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(133, 158);
            this.panel1.TabIndex = 2;
            // 
            // PanelCommands
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.nLineControl1);
            this.Controls.Add(this.nuiPanel1);
            this.Name = "PanelCommands";
            this.Size = new System.Drawing.Size(133, 186);
            this.ResumeLayout(false);
        }
    }
}
