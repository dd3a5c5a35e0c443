namespace Jalmenex.Visualization.Views
{
    partial class PropertyListStringView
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
          System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
          System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
          System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
          this.dataGridListString = new Nevron.UI.WinForm.Controls.NDataGridView();
          ((System.ComponentModel.ISupportInitialize)(this.dataGridListString)).BeginInit();
          this.SuspendLayout();
          // 
          // dataGridListString
          // 
          this.dataGridListString.AllowDrop = true;
          this.dataGridListString.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
          this.dataGridListString.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
          this.dataGridListString.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
          this.dataGridListString.BorderStyle = System.Windows.Forms.BorderStyle.None;
          this.dataGridListString.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
          dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
          dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
          dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
          dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
          dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
          dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
          this.dataGridListString.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
          this.dataGridListString.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
          dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
          dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
          dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
          dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
          dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
          dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
          dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
          this.dataGridListString.DefaultCellStyle = dataGridViewCellStyle2;
          this.dataGridListString.Dock = System.Windows.Forms.DockStyle.Fill;
          this.dataGridListString.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
          this.dataGridListString.Location = new System.Drawing.Point(0, 0);
          this.dataGridListString.Name = "dataGridListString";
          this.dataGridListString.RowHeadersVisible = false;
          this.dataGridListString.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
          dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
          this.dataGridListString.RowsDefaultCellStyle = dataGridViewCellStyle3;
          this.dataGridListString.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
          this.dataGridListString.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
          this.dataGridListString.Size = new System.Drawing.Size(306, 155);
          this.dataGridListString.TabIndex = 0;
          this.dataGridListString.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDataGridListString_DragDrop);
          this.dataGridListString.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDataGridListString_DragOver);
          this.dataGridListString.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnDataGridListString_MouseDown);
          this.dataGridListString.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnDataGridListString_MouseMove);
          // 
          // PropertyListStringView
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.dataGridListString);
          this.Name = "PropertyListStringView";
          this.Size = new System.Drawing.Size(306, 155);
          ((System.ComponentModel.ISupportInitialize)(this.dataGridListString)).EndInit();
          this.ResumeLayout(false);
        }

        #endregion

        private Nevron.UI.WinForm.Controls.NDataGridView dataGridListString;
    }
}
