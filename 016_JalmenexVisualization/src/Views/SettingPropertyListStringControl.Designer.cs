using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

// ReSharper disable CheckNamespace
namespace Jalmenex.Visualization.Views
{
    public partial class SettingPropertyListStringControl
    {
        private IContainer components = null;
        private NDataGridView dataGridListString;
        private DataGridViewTextBoxColumn columnValue;
        private DataGridViewTextBoxColumn columnText;
        private DataGridViewTextBoxColumn columnLength;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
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
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            this.dataGridListString = new NDataGridView();
            this.columnValue = new DataGridViewTextBoxColumn();
            this.columnText = new DataGridViewTextBoxColumn();
            this.columnLength = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridListString)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridListString
            // 
            this.dataGridListString.AllowDrop = true;
            this.dataGridListString.AllowUserToResizeRows = false;
            this.dataGridListString.BackgroundColor = System.Drawing.Color.FromArgb(225, 225, 225);
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dataGridListString.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridListString.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridListString.Columns.AddRange(new DataGridViewColumn[] {
            this.columnValue,
            this.columnText,
            this.columnLength});
            this.dataGridListString.Dock = DockStyle.Fill;
            this.dataGridListString.GridColor = System.Drawing.Color.FromArgb(180, 180, 180);
            this.dataGridListString.Location = new System.Drawing.Point(0, 0);
            this.dataGridListString.Name = "dataGridListString";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dataGridListString.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridListString.RowHeadersVisible = false;
            this.dataGridListString.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dataGridListString.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridListString.Size = new System.Drawing.Size(306, 155);
            this.dataGridListString.TabIndex = 0;
            this.dataGridListString.CellPainting += new DataGridViewCellPaintingEventHandler(this.dataGridListString_CellPainting);
            this.dataGridListString.CellValidated += new DataGridViewCellEventHandler(this.dataGridListString_CellValidated);
            this.dataGridListString.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dataGridListString_RowsAdded);
            this.dataGridListString.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dataGridListString_RowsRemoved);
            this.dataGridListString.DragDrop += new DragEventHandler(this.dataGridListString_DragDrop);
            this.dataGridListString.DragOver += new DragEventHandler(this.dataGridListString_DragOver);
            this.dataGridListString.Leave += new System.EventHandler(this.dataGridListString_Leave);
            this.dataGridListString.MouseDown += new MouseEventHandler(this.dataGridListString_MouseDown);
            this.dataGridListString.MouseMove += new MouseEventHandler(this.dataGridListString_MouseMove);
            // 
            // columnValue
            // 
            this.columnValue.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.columnValue.DefaultCellStyle = dataGridViewCellStyle3;
            this.columnValue.HeaderText = global::Jalmenex.Visualization.Properties.Resources.KeyNotFound;
            this.columnValue.Name = "columnValue";
            this.columnValue.ReadOnly = true;
            this.columnValue.Resizable = DataGridViewTriState.False;
            this.columnValue.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.columnValue.Width = 5;
            // 
            // columnText
            // 
            this.columnText.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.columnText.DefaultCellStyle = dataGridViewCellStyle4;
            this.columnText.HeaderText = global::Jalmenex.Visualization.Properties.Resources.KeyNotFound;
            this.columnText.Name = "columnText";
            this.columnText.Resizable = DataGridViewTriState.False;
            this.columnText.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // columnLength
            // 
            this.columnLength.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.columnLength.DefaultCellStyle = dataGridViewCellStyle5;
            this.columnLength.HeaderText = global::Jalmenex.Visualization.Properties.Resources.KeyNotFound;
            this.columnLength.Name = "columnLength";
            this.columnLength.ReadOnly = true;
            this.columnLength.Resizable = DataGridViewTriState.False;
            this.columnLength.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.columnLength.Width = 5;
            // 
            // SettingPropertyListStringControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridListString);
            this.Name = "SettingPropertyListStringControl";
            this.Size = new System.Drawing.Size(306, 155);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridListString)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
