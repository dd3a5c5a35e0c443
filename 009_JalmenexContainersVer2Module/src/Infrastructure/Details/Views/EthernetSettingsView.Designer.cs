using System.ComponentModel;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details.Views
{
    partial class EthernetSettingsView
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private IContainer components;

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

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EthernetSettingsView));
            this.nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.nButton2 = new Nevron.UI.WinForm.Controls.NButton();
            this.nButton1 = new Nevron.UI.WinForm.Controls.NButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nuiPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nuiPanel1
            // 
            this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Raised;
            this.nuiPanel1.Controls.Add(this.label1);
            this.nuiPanel1.Controls.Add(this.nButton2);
            this.nuiPanel1.Controls.Add(this.nButton1);
            this.nuiPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.nuiPanel1.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
            this.nuiPanel1.Location = new System.Drawing.Point(0, 398);
            this.nuiPanel1.Name = "nuiPanel1";
            this.nuiPanel1.Size = new System.Drawing.Size(533, 30);
            this.nuiPanel1.TabIndex = 0;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(3, 2);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(341, 23);
            this.label1.TabIndex = 1;
            this.label1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // nButton2
            // 
            resources.ApplyResources(this.nButton2, "nButton2");
            this.nButton2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nButton2.Location = new System.Drawing.Point(352, 2);
            this.nButton2.Margin = new System.Windows.Forms.Padding(5);
            this.nButton2.Name = "nButton2";
            this.nButton2.Size = new System.Drawing.Size(83, 23);
            this.nButton2.TabIndex = 0;
            this.nButton2.UseVisualStyleBackColor = false;
            this.nButton2.Click += new System.EventHandler(this.nButton2_Click);
            // 
            // nButton1
            // 
            resources.ApplyResources(this.nButton1, "nButton1");
            this.nButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.nButton1.Location = new System.Drawing.Point(445, 2);
            this.nButton1.Margin = new System.Windows.Forms.Padding(5);
            this.nButton1.Name = "nButton1";
            this.nButton1.Size = new System.Drawing.Size(83, 23);
            this.nButton1.TabIndex = 0;
            this.nButton1.UseVisualStyleBackColor = false;
            this.nButton1.Click += new System.EventHandler(this.nButton1_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(533, 398);
            this.panel1.TabIndex = 1;
            // 
            // EthernetSettingsView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.nuiPanel1);
            this.Name = "EthernetSettingsView";
            this.Size = new System.Drawing.Size(533, 428);
            this.nuiPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Nevron.UI.WinForm.Controls.NUIPanel nuiPanel1;
        private Nevron.UI.WinForm.Controls.NButton nButton1;
        private System.Windows.Forms.Panel panel1;
        private Nevron.UI.WinForm.Controls.NButton nButton2;
        private System.Windows.Forms.Label label1;
    }
}
