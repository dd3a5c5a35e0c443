namespace Jalmenex.Visualization;

partial class EditorScreenView
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary> 
    ///  Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditorScreenView));
        this.panel1 = new System.Windows.Forms.Panel();
        this.nToolbar1 = new Nevron.UI.WinForm.Controls.NToolbar();
        this.commandBaseView = new Nevron.UI.WinForm.Controls.NCommand();
        this.commandExpertView = new Nevron.UI.WinForm.Controls.NCommand();
        this.commandCombiView = new Nevron.UI.WinForm.Controls.NCommand();
        this.panelContainer = new System.Windows.Forms.Panel();
        this.panelBaseView = new Jalmenex.ExternalInterfaces.PanelCommands();
        this.toolbarBase = new Nevron.UI.WinForm.Controls.NToolbar();
        this.commandScaleLessBase = new Nevron.UI.WinForm.Controls.NCommand();
        this.commandScaleOriginalBase = new Nevron.UI.WinForm.Controls.NCommand();
        this.commandScaleMoreBase = new Nevron.UI.WinForm.Controls.NCommand();
        this.comboScaleBase = new Nevron.UI.WinForm.Controls.NComboBoxCommand();
        this.splitter = new Nevron.UI.WinForm.Controls.NSplitter();
        this.panelExpertView = new Jalmenex.ExternalInterfaces.PanelCommands();
        this.toolbarExpert = new Nevron.UI.WinForm.Controls.NToolbar();
        this.commandGridExpert = new Nevron.UI.WinForm.Controls.NCommand();
        this.commandScaleLessExpert = new Nevron.UI.WinForm.Controls.NCommand();
        this.commandScaleOriginalExpert = new Nevron.UI.WinForm.Controls.NCommand();
        this.commandScaleMoreExpert = new Nevron.UI.WinForm.Controls.NCommand();
        this.comboScaleExpert = new Nevron.UI.WinForm.Controls.NComboBoxCommand();
        this.commandInputManager = new Nevron.UI.WinForm.Controls.NCommand();
        this.commandOutputManager = new Nevron.UI.WinForm.Controls.NCommand();
        this.nCommand4 = new Nevron.UI.WinForm.Controls.NCommand();
        this.nCommand1 = new Nevron.UI.WinForm.Controls.NCommand();
        this.nCommand2 = new Nevron.UI.WinForm.Controls.NCommand();
        this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
        this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
        this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
        this.nCommand3 = new Nevron.UI.WinForm.Controls.NCommand();
        this.panel1.SuspendLayout();
        this.panelContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.AutoSize = true;
        this.panel1.Controls.Add(this.nToolbar1);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panel1.Location = new System.Drawing.Point(0, 469);
        this.panel1.Margin = new System.Windows.Forms.Padding(0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(530, 26);
        this.panel1.TabIndex = 0;
        // 
        // nToolbar1
        // 
        this.nToolbar1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        this.nToolbar1.Commands.AddRange(new Nevron.UI.WinForm.Controls.NCommand[] {
        this.commandBaseView,
        this.commandExpertView,
        this.commandCombiView});
        this.nToolbar1.HasGripper = false;
        this.nToolbar1.Location = new System.Drawing.Point(300, 0);
        this.nToolbar1.Margin = new System.Windows.Forms.Padding(0);
        this.nToolbar1.Name = "nToolbar1";
        this.nToolbar1.Size = new System.Drawing.Size(227, 26);
        this.nToolbar1.Text = "nToolbar1";
        // 
        // commandBaseView
        // 
        this.commandBaseView.Properties.Style = Nevron.UI.WinForm.Controls.CommandStyle.RadioButton;
        this.commandBaseView.Properties.Text = "Основной";
        this.commandBaseView.Properties.TooltipText = "Основное (облегченное) представление экрана";
        // 
        // commandExpertView
        // 
        this.commandExpertView.Properties.Style = Nevron.UI.WinForm.Controls.CommandStyle.RadioButton;
        this.commandExpertView.Properties.Text = "Экспертный";
        this.commandExpertView.Properties.TooltipText = "Расширенное (экспертное) представление экрана";
        // 
        // commandCombiView
        // 
        this.commandCombiView.Properties.Style = Nevron.UI.WinForm.Controls.CommandStyle.RadioButton;
        this.commandCombiView.Properties.Text = "Смешанный";
        this.commandCombiView.Properties.TooltipText = "Смешанное представление экрана";
        // 
        // panelContainer
        // 
        this.panelContainer.Controls.Add(this.panelBaseView);
        this.panelContainer.Controls.Add(this.splitter);
        this.panelContainer.Controls.Add(this.panelExpertView);
        this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelContainer.Location = new System.Drawing.Point(0, 0);
        this.panelContainer.Name = "panelContainer";
        this.panelContainer.Padding = new System.Windows.Forms.Padding(4, 4, 4, 0);
        this.panelContainer.Size = new System.Drawing.Size(530, 469);
        this.panelContainer.TabIndex = 1;
        // 
        // panelBaseView
        // 
        this.panelBaseView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelBaseView.Content = null;
        this.panelBaseView.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panelBaseView.Location = new System.Drawing.Point(4, 4);
        this.panelBaseView.Name = "panelBaseView";
        this.panelBaseView.Size = new System.Drawing.Size(522, 274);
        this.panelBaseView.TabIndex = 2;
        this.panelBaseView.Toolbar = this.toolbarBase;
        // 
        // toolbarBase
        // 
        this.toolbarBase.BackgroundType = Nevron.UI.WinForm.Controls.BackgroundType.GlossyStandard;
        this.toolbarBase.Commands.AddRange(new Nevron.UI.WinForm.Controls.NCommand[] {
        this.commandScaleLessBase,
        this.commandScaleOriginalBase,
        this.commandScaleMoreBase,
        this.comboScaleBase});
        this.toolbarBase.Dock = System.Windows.Forms.DockStyle.Top;
        this.toolbarBase.HasGripper = false;
        this.toolbarBase.Location = new System.Drawing.Point(0, 0);
        this.toolbarBase.Name = "toolbarBase";
        this.toolbarBase.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VisualStudio2005_Office2003;
        this.toolbarBase.Palette.BlendStyle = Nevron.UI.BlendStyle.Mixed;
        this.toolbarBase.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
        this.toolbarBase.Size = new System.Drawing.Size(130, 26);
        this.toolbarBase.Tag = this.panelBaseView;
        this.toolbarBase.Text = "nToolbar2";
        // 
        // commandScaleLessBase
        // 
        this.commandScaleLessBase.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.ZoomOut_16;
        // 
        // commandScaleOriginalBase
        // 
        this.commandScaleOriginalBase.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.ZoomReset_16;
        // 
        // commandScaleMoreBase
        // 
        this.commandScaleMoreBase.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.ZoomIn_16;
        // 
        // comboScaleBase
        // 
        this.comboScaleBase.ControlText = "";
        this.comboScaleBase.Editable = true;
        this.comboScaleBase.ListProperties.ColumnOnLeft = false;
        this.comboScaleBase.PrefferedWidth = 60;
        this.comboScaleBase.Properties.ShowArrowStyle = Nevron.UI.WinForm.Controls.ShowArrowStyle.WhenRequired;
        this.comboScaleBase.Properties.TooltipText = "Выбрать масштаб";
        // 
        // splitter
        // 
        this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.splitter.Location = new System.Drawing.Point(4, 278);
        this.splitter.MinimumSize = new System.Drawing.Size(34, 5);
        this.splitter.Name = "splitter";
        this.splitter.Size = new System.Drawing.Size(522, 5);
        this.splitter.TabIndex = 1;
        this.splitter.TabStop = false;
        // 
        // panelExpertView
        // 
        this.panelExpertView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelExpertView.Content = null;
        this.panelExpertView.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.panelExpertView.Location = new System.Drawing.Point(4, 283);
        this.panelExpertView.Name = "panelExpertView";
        this.panelExpertView.Size = new System.Drawing.Size(522, 186);
        this.panelExpertView.TabIndex = 0;
        this.panelExpertView.Toolbar = this.toolbarExpert;
        // 
        // toolbarExpert
        // 
        this.toolbarExpert.BackgroundType = Nevron.UI.WinForm.Controls.BackgroundType.GlossyStandard;
        this.toolbarExpert.Commands.AddRange(new Nevron.UI.WinForm.Controls.NCommand[] {
        this.commandGridExpert,
        this.commandScaleLessExpert,
        this.commandScaleOriginalExpert,
        this.commandScaleMoreExpert,
        this.comboScaleExpert,
        this.commandInputManager,
        this.commandOutputManager});
        this.toolbarExpert.Dock = System.Windows.Forms.DockStyle.Top;
        this.toolbarExpert.HasGripper = false;
        this.toolbarExpert.Location = new System.Drawing.Point(0, 0);
        this.toolbarExpert.Name = "toolbarExpert";
        this.toolbarExpert.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VisualStudio2005_Office2003;
        this.toolbarExpert.Palette.BlendStyle = Nevron.UI.BlendStyle.Mixed;
        this.toolbarExpert.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
        this.toolbarExpert.Size = new System.Drawing.Size(208, 26);
        this.toolbarExpert.Tag = this.panelExpertView;
        this.toolbarExpert.Text = "nToolbar5";
        // 
        // commandGridExpert
        // 
        this.commandGridExpert.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.Grid_16;
        this.commandGridExpert.Properties.TooltipText = "Включить/Выключить сетку";
        // 
        // commandScaleLessExpert
        // 
        this.commandScaleLessExpert.Properties.BeginGroup = true;
        this.commandScaleLessExpert.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.ZoomOut_16;
        this.commandScaleLessExpert.Properties.TooltipText = "Уменьшить масштаб";
        // 
        // commandScaleOriginalExpert
        // 
        this.commandScaleOriginalExpert.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.ZoomReset_16;
        this.commandScaleOriginalExpert.Properties.TooltipText = "Оригинальный размер";
        // 
        // commandScaleMoreExpert
        // 
        this.commandScaleMoreExpert.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.ZoomIn_16;
        this.commandScaleMoreExpert.Properties.TooltipText = "Увеличить масштаб";
        // 
        // comboScaleExpert
        // 
        this.comboScaleExpert.ControlText = "";
        this.comboScaleExpert.Editable = true;
        this.comboScaleExpert.ListProperties.ColumnOnLeft = false;
        this.comboScaleExpert.PrefferedWidth = 60;
        this.comboScaleExpert.Properties.ShowArrowStyle = Nevron.UI.WinForm.Controls.ShowArrowStyle.WhenRequired;
        this.comboScaleExpert.Properties.TooltipText = "Выбрать масштаб";
        // 
        // commandInputManager
        // 
        this.commandInputManager.Properties.BeginGroup = true;
        this.commandInputManager.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.Input_16;
        // 
        // commandOutputManager
        // 
        this.commandOutputManager.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.Output_16;
        // 
        // nCommand4
        // 
        this.nCommand4.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.ScreenAdd_16;
        // 
        // nCommand1
        // 
        this.nCommand1.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.ScreenAdd_16;
        // 
        // toolStripButton1
        // 
        this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
        this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripButton1.Name = "toolStripButton1";
        this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
        this.toolStripButton1.Text = "toolStripButton1";
        // 
        // toolStripButton2
        // 
        this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
        this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripButton2.Name = "toolStripButton2";
        this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
        this.toolStripButton2.Text = "toolStripButton2";
        // 
        // toolStripButton3
        // 
        this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
        this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStripButton3.Name = "toolStripButton3";
        this.toolStripButton3.Size = new System.Drawing.Size(23, 22);
        this.toolStripButton3.Text = "toolStripButton3";
        // 
        // EditorScreenView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panelContainer);
        this.Controls.Add(this.panel1);
        this.Name = "EditorScreenView";
        this.Size = new System.Drawing.Size(530, 495);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.panelContainer.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panelContainer;
    private global::Nevron.UI.WinForm.Controls.NToolbar nToolbar1;
    private global::Nevron.UI.WinForm.Controls.NCommand commandBaseView;
    private global::Nevron.UI.WinForm.Controls.NCommand commandExpertView;
    private global::Nevron.UI.WinForm.Controls.NCommand commandCombiView;
    private ExternalInterfaces.PanelCommands panelBaseView;
    private Nevron.UI.WinForm.Controls.NSplitter splitter;
    private ExternalInterfaces.PanelCommands panelExpertView;
    private global::Nevron.UI.WinForm.Controls.NCommand nCommand1;
    private global::Nevron.UI.WinForm.Controls.NCommand nCommand2;
    private System.Windows.Forms.ToolStripButton toolStripButton1;
    private System.Windows.Forms.ToolStripButton toolStripButton2;
    private System.Windows.Forms.ToolStripButton toolStripButton3;
    private global::Nevron.UI.WinForm.Controls.NCommand nCommand3;
    private global::Nevron.UI.WinForm.Controls.NCommand nCommand4;
    private global::Nevron.UI.WinForm.Controls.NToolbar toolbarExpert;
    private global::Nevron.UI.WinForm.Controls.NCommand commandGridExpert;
    private global::Nevron.UI.WinForm.Controls.NCommand commandScaleLessExpert;
    private global::Nevron.UI.WinForm.Controls.NCommand commandScaleOriginalExpert;
    private global::Nevron.UI.WinForm.Controls.NCommand commandScaleMoreExpert;
    private global::Nevron.UI.WinForm.Controls.NComboBoxCommand comboScaleExpert;
    private global::Nevron.UI.WinForm.Controls.NToolbar toolbarBase;
    private global::Nevron.UI.WinForm.Controls.NCommand commandScaleLessBase;
    private global::Nevron.UI.WinForm.Controls.NCommand commandScaleOriginalBase;
    private global::Nevron.UI.WinForm.Controls.NCommand commandScaleMoreBase;
    private global::Nevron.UI.WinForm.Controls.NComboBoxCommand comboScaleBase;
    private global::Nevron.UI.WinForm.Controls.NCommand commandInputManager;
    private global::Nevron.UI.WinForm.Controls.NCommand commandOutputManager;
}
