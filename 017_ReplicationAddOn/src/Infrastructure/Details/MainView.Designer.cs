namespace ReplicationAddOn.Infrastructure.Details
{
    using Nevron.UI.WinForm.Controls;
    using Jalmenex.ControlLibrary;
    using Jalmenex.ExternalInterfaces;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class MainView
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainView));
            this.nButton1 = new NButton();
            this.nTextBox1 = new NTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nTextBox2 = new NTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nButton2 = new NButton();
            this.label3 = new System.Windows.Forms.Label();
            this.nTextBox3 = new NTextBox();
            this.nRichTextBox1 = new NRichTextBox();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.nCheckBox1 = new NCheckBox();
            this.splitter2 = new Splitter();
            this.nCheckBox2 = new NCheckBox();
            this.nCheckBox3 = new NCheckBox();
            this.panel1 = new Panel();
            this.splitProgressBar1 = new SplitProgressBar();
            this.splitter3 = new Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.nTextBox5 = new NTextBox();
            this.comboBox1 = new ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nButton3 = new NButton();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.nGroupBox1 = new NGroupBox();
            this.nGroupBox2 = new NGroupBox();
            this.watermarkTextBox1 = new WatermarkTextBox();
            this.nRichTextLabel1 = new NRichTextLabel();
            this.label5 = new Label();
            this.label6 = new System.Windows.Forms.Label();
            this.splitter1 = new Splitter();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.nGroupBox1.SuspendLayout();
            this.nGroupBox2.SuspendLayout();
            ((ISupportInitialize)(this.nRichTextLabel1)).BeginInit();
            this.SuspendLayout();
            // 
            // nButton1
            // 
            resources.ApplyResources(this.nButton1, "nButton1");
            this.nButton1.Name = "nButton1";
            this.nButton1.UseVisualStyleBackColor = false;
            // 
            // nTextBox1
            // 
            resources.ApplyResources(this.nTextBox1, "nTextBox1");
            this.nTextBox1.Name = "nTextBox1";
            this.nTextBox1.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // nTextBox2
            // 
            resources.ApplyResources(this.nTextBox2, "nTextBox2");
            this.nTextBox2.Name = "nTextBox2";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // nButton2
            // 
            resources.ApplyResources(this.nButton2, "nButton2");
            this.nButton2.Name = "nButton2";
            this.nButton2.UseVisualStyleBackColor = false;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // nTextBox3
            // 
            resources.ApplyResources(this.nTextBox3, "nTextBox3");
            this.nTextBox3.Name = "nTextBox3";
            // 
            // nRichTextBox1
            // 
            this.nRichTextBox1.Border.Style = Nevron.UI.BorderStyle3D.Flat;
            resources.ApplyResources(this.nRichTextBox1, "nRichTextBox1");
            this.nRichTextBox1.Name = "nRichTextBox1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.flowLayoutPanel1.Controls.Add(this.nCheckBox1);
            this.flowLayoutPanel1.Controls.Add(this.splitter2);
            this.flowLayoutPanel1.Controls.Add(this.nCheckBox2);
            this.flowLayoutPanel1.Controls.Add(this.nCheckBox3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // nCheckBox1
            // 
            resources.ApplyResources(this.nCheckBox1, "nCheckBox1");
            this.nCheckBox1.ButtonProperties.BorderOffset = 0;
            this.nCheckBox1.ButtonProperties.TooltipInfo.CaptionTextRenderMode = Nevron.UI.TextRenderMode.GdiPlus;
            this.nCheckBox1.ButtonProperties.TooltipInfo.ContentTextRenderMode = Nevron.UI.TextRenderMode.GdiPlus;
            this.nCheckBox1.Image = global::ReplicationAddOn.Properties.Resources.menu_dropdown_5470;
            this.nCheckBox1.Name = "nCheckBox1";
            // 
            // splitter2
            // 
            this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitter2, "splitter2");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // nCheckBox2
            // 
            resources.ApplyResources(this.nCheckBox2, "nCheckBox2");
            this.nCheckBox2.ButtonProperties.BorderOffset = 2;
            this.nCheckBox2.Image = global::ReplicationAddOn.Properties.Resources.Error;
            this.nCheckBox2.Name = "nCheckBox2";
            // 
            // nCheckBox3
            // 
            resources.ApplyResources(this.nCheckBox3, "nCheckBox3");
            this.nCheckBox3.ButtonProperties.BorderOffset = 2;
            this.nCheckBox3.Image = global::ReplicationAddOn.Properties.Resources.Warning;
            this.nCheckBox3.Name = "nCheckBox3";
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.nRichTextBox1);
            this.panel1.Controls.Add(this.splitProgressBar1);
            this.panel1.Controls.Add(this.splitter3);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // splitProgressBar1
            // 
            this.splitProgressBar1.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.splitProgressBar1.Border.Style = Nevron.UI.BorderStyle3D.Flat;
            resources.ApplyResources(this.splitProgressBar1, "splitProgressBar1");
            this.splitProgressBar1.IsMarqueePercent = true;
            this.splitProgressBar1.IsMarqueeStyle = false;
            this.splitProgressBar1.MarqueePercent = 40;
            this.splitProgressBar1.MarqueeWidth = 100;
            this.splitProgressBar1.Name = "splitProgressBar1";
            this.splitProgressBar1.ProgressColor = System.Drawing.Color.FromArgb(((int) (((byte) (255)))), ((int) (((byte) (174)))), ((int) (((byte) (46)))));
            // 
            // splitter3
            // 
            this.splitter3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitter3, "splitter3");
            this.splitter3.Name = "splitter3";
            this.splitter3.TabStop = false;
            // 
            // nTextBox5
            // 
            resources.ApplyResources(this.nTextBox5, "nTextBox5");
            this.nTextBox5.Name = "nTextBox5";
            this.toolTip1.SetToolTip(this.nTextBox5, resources.GetString("nTextBox5.ToolTip"));
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // nButton3
            // 
            resources.ApplyResources(this.nButton3, "nButton3");
            this.nButton3.Name = "nButton3";
            this.nButton3.UseVisualStyleBackColor = false;
            // 
            // flowLayoutPanel2
            // 
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.flowLayoutPanel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.flowLayoutPanel2.Controls.Add(this.nGroupBox1);
            this.flowLayoutPanel2.Controls.Add(this.nGroupBox2);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // nGroupBox1
            // 
            this.nGroupBox1.Controls.Add(this.nTextBox2);
            this.nGroupBox1.Controls.Add(this.nTextBox1);
            this.nGroupBox1.Controls.Add(this.label1);
            this.nGroupBox1.Controls.Add(this.label2);
            resources.ApplyResources(this.nGroupBox1, "nGroupBox1");
            this.nGroupBox1.Name = "nGroupBox1";
            this.nGroupBox1.Style = Nevron.UI.WinForm.Controls.GroupBoxStyle.Flat;
            this.nGroupBox1.TabStop = false;
            // 
            // nGroupBox2
            // 
            this.nGroupBox2.Controls.Add(this.comboBox1);
            this.nGroupBox2.Controls.Add(this.watermarkTextBox1);
            this.nGroupBox2.Controls.Add(this.nRichTextLabel1);
            this.nGroupBox2.Controls.Add(this.nButton3);
            this.nGroupBox2.Controls.Add(this.label5);
            this.nGroupBox2.Controls.Add(this.label4);
            this.nGroupBox2.Controls.Add(this.nButton1);
            this.nGroupBox2.Controls.Add(this.nTextBox5);
            this.nGroupBox2.Controls.Add(this.nTextBox3);
            this.nGroupBox2.Controls.Add(this.nButton2);
            this.nGroupBox2.Controls.Add(this.label3);
            this.nGroupBox2.Controls.Add(this.label6);
            this.flowLayoutPanel2.SetFlowBreak(this.nGroupBox2, true);
            resources.ApplyResources(this.nGroupBox2, "nGroupBox2");
            this.nGroupBox2.Name = "nGroupBox2";
            this.nGroupBox2.Style = Nevron.UI.WinForm.Controls.GroupBoxStyle.Flat;
            this.nGroupBox2.TabStop = false;
            // 
            // watermarkTextBox1
            // 
            resources.ApplyResources(this.watermarkTextBox1, "watermarkTextBox1");
            this.watermarkTextBox1.Name = "watermarkTextBox1";
            this.watermarkTextBox1.Watermark = global::ReplicationAddOn.Properties.Resources.ChoosePathToFile;
            // 
            // nRichTextLabel1
            // 
            this.nRichTextLabel1.FillInfo.Draw = false;
            this.nRichTextLabel1.Item.ContentAlign = System.Drawing.ContentAlignment.TopLeft;
            this.nRichTextLabel1.Item.ItemStyle = Nevron.UI.ItemStyle.ReadOnly;
            this.nRichTextLabel1.Item.KeyboardInputEnabled = false;
            resources.ApplyResources(this.nRichTextLabel1, "nRichTextLabel1");
            this.nRichTextLabel1.Name = "nRichTextLabel1";
            this.nRichTextLabel1.ShadowInfo.Draw = false;
            this.nRichTextLabel1.StrokeInfo.Draw = false;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel2);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "MainView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.nGroupBox1.ResumeLayout(false);
            this.nGroupBox2.ResumeLayout(false);
            ((ISupportInitialize)(this.nRichTextLabel1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private NButton nButton1;
        private NTextBox nTextBox1;
        private System.Windows.Forms.Label label1;
        private NTextBox nTextBox2;
        private System.Windows.Forms.Label label2;
        private NRichTextBox nRichTextBox1;
        private FlowLayoutPanel flowLayoutPanel1;
        private NCheckBox nCheckBox1;
        private NCheckBox nCheckBox2;
        private NCheckBox nCheckBox3;
        private Splitter splitter2;
        private Panel panel1;
        private Splitter splitter3;
        private NButton nButton2;
        private System.Windows.Forms.Label label3;
        private NTextBox nTextBox3;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label4;
        private NButton nButton3;
        private FlowLayoutPanel flowLayoutPanel2;
        private NGroupBox nGroupBox1;
        private NGroupBox nGroupBox2;
        private System.Windows.Forms.Label label5;
        private NTextBox nTextBox5;
        private NRichTextLabel nRichTextLabel1;
        private Splitter splitter1;
        private SplitProgressBar splitProgressBar1;
        private WatermarkTextBox watermarkTextBox1;
        private Label label6;
        private ComboBox comboBox1;
    }
}
