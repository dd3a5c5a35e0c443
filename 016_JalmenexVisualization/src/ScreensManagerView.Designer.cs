namespace Jalmenex.Visualization;

partial class ScreensManagerView
{
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Clean up any resources being used.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScreensManagerView));
            this.nToolbar1 = new Nevron.UI.WinForm.Controls.NToolbar();
            this.nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.nSplitter1 = new Nevron.UI.WinForm.Controls.NSplitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.nuiPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // nToolbar1
            // 
            this.nToolbar1.BackgroundType = Nevron.UI.WinForm.Controls.BackgroundType.GlossyStandard;
            resources.ApplyResources(this.nToolbar1, "nToolbar1");
            this.nToolbar1.HasGripper = false;
            this.nToolbar1.Name = "nToolbar1";
            this.nToolbar1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VisualStudio2005_Office2003;
            this.nToolbar1.Palette.BlendStyle = Nevron.UI.BlendStyle.Mixed;
            this.nToolbar1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // 
            // nuiPanel1
            // 
            this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Flat1;
            this.nuiPanel1.Controls.Add(this.nToolbar1);
            resources.ApplyResources(this.nuiPanel1, "nuiPanel1");
            this.nuiPanel1.FillInfo.Color = System.Drawing.Color.White;
            this.nuiPanel1.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
            this.nuiPanel1.Name = "nuiPanel1";
            this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VisualStudio2005_Office2003;
            this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Mixed;
            this.nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nuiPanel1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.nSplitter1);
            this.panel2.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // nSplitter1
            // 
            resources.ApplyResources(this.nSplitter1, "nSplitter1");
            this.nSplitter1.Name = "nSplitter1";
            this.nSplitter1.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // ScreensManagerView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.nuiPanel1);
            this.Name = "ScreensManagerView";
            this.nuiPanel1.ResumeLayout(false);
            this.nuiPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

	}
	#endregion

    private global::Nevron.UI.WinForm.Controls.NToolbar nToolbar1;
    private global::Nevron.UI.WinForm.Controls.NUIPanel nuiPanel1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private global::Nevron.UI.WinForm.Controls.NSplitter nSplitter1;
    private System.Windows.Forms.Panel panel3;
}
