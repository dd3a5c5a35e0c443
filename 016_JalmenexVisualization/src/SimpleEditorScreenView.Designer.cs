using Nevron.UI.WinForm.Controls;
using Managers;
using Jalmenex.Visualization.Properties;
using Nevron.UI;
using Jalmenex.ExternalInterfaces;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Jalmenex.Visualization
{
    partial class SimpleEditorScreenView
    {
        private IContainer components;
        private PanelCommands panelView;
        private NCommand nCommand1;
        private NCommand nCommand2;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private NCommand nCommand3;
        private NCommand nCommand4;
        private NToolbar toolbarExpert;   
        private NCommand commandScaleLessExpert;
        private NCommand commandScaleOriginalExpert;
        private NCommand commandScaleMoreExpert;
        private NComboBoxCommand comboScaleExpert;
        private NCommand saveCommand;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (SimpleEditorScreenView));
            this.panelView = new PanelCommands();
            this.toolbarExpert = new NToolbar();
            this.saveCommand = new NCommand();
            this.commandScaleLessExpert = new NCommand();
            this.commandScaleOriginalExpert = new NCommand();
            this.commandScaleMoreExpert = new NCommand();
            this.comboScaleExpert = new NComboBoxCommand();
            this.nCommand4 = new NCommand();
            this.nCommand1 = new NCommand();
            this.nCommand2 = new NCommand();
            this.toolStripButton1 = new ToolStripButton();
            this.toolStripButton2 = new ToolStripButton();
            this.toolStripButton3 = new ToolStripButton();
            this.nCommand3 = new NCommand();
            base.SuspendLayout();
            this.panelView.BorderStyle = BorderStyle.FixedSingle;
            this.panelView.Content = null;
            resources.ApplyResources(this.panelView, "panelView");
            this.panelView.Name = "panelView";
            this.panelView.Toolbar = this.toolbarExpert;
            this.toolbarExpert.BackgroundType = BackgroundType.GradientFill;
            this.toolbarExpert.Commands.AddRange(new NCommand[] { this.saveCommand, this.commandScaleLessExpert, this.commandScaleOriginalExpert, this.commandScaleMoreExpert, this.comboScaleExpert });
            resources.ApplyResources(this.toolbarExpert, "toolbarExpert");
            this.toolbarExpert.HasGripper = false;
            this.toolbarExpert.Name = "toolbarExpert";
            this.toolbarExpert.Palette.BaseScheme = ColorScheme.Office2003;
            this.toolbarExpert.Palette.BlendStyle = BlendStyle.ColorOnly;
            this.toolbarExpert.Palette.Window = Color.FromArgb(245, 245, 245);
            this.toolbarExpert.Tag = this.panelView;
            this.saveCommand.Properties.ImageInfo.Image = Resources.Save_16;
            this.saveCommand.Properties.TooltipText = resources.GetString("resource.TooltipText");
            this.saveCommand.Click += OnSaveCommandClick;
            this.commandScaleLessExpert.Properties.BeginGroup = true;
            this.commandScaleLessExpert.Properties.ImageInfo.Image = Resources.ZoomOut_16;
            this.commandScaleLessExpert.Properties.TooltipText = resources.GetString("resource.TooltipText1");
            this.commandScaleLessExpert.Click += this.OnScaleLess;
            this.commandScaleOriginalExpert.Properties.ImageInfo.Image = Resources.ZoomReset_16;
            this.commandScaleOriginalExpert.Properties.TooltipText = resources.GetString("resource.TooltipText2");
            this.commandScaleOriginalExpert.Click += this.OnScaleNone;
            this.commandScaleMoreExpert.Properties.ImageInfo.Image = Resources.ZoomIn_16;
            this.commandScaleMoreExpert.Properties.TooltipText = resources.GetString("resource.TooltipText3");
            this.commandScaleMoreExpert.Click += this.OnScaleMore;
            this.comboScaleExpert.ControlText = Resources.KeyNotFound;
            this.comboScaleExpert.Editable = true;
            this.comboScaleExpert.ListProperties.ColumnOnLeft = false;
            this.comboScaleExpert.PrefferedWidth = 60;
            this.comboScaleExpert.Properties.ShowArrowStyle = ShowArrowStyle.ArrowOnHover;
            this.comboScaleExpert.Properties.TooltipText = resources.GetString("resource.TooltipText4");
            this.nCommand4.Properties.ImageInfo.Image = Resources.ScreenAdd_16;
            this.nCommand1.Properties.ImageInfo.Image = Resources.ScreenAdd_16;
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            resources.ApplyResources(this,"$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelView);
            this.Name = "SimpleEditorScreenView";
            base.ResumeLayout(false);
        }
    }
}
