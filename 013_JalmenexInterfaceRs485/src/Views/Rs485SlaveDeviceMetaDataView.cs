/*
 * A WinForms control that shows one device's metadata: a large name header, creation and
 * modification dates, a fixed picture and a read-only grid of variables. DisplayMetaData maps the
 * incoming model into a view model and assigns it to ViewModel, whose setter swaps the
 * BindingSource's data source so the bound labels and grid refresh. The constructor builds the
 * controls first and only then creates the binding source and wires bindings, columns and events,
 * because those controls do not exist before InitializeComponent. The grid's height follows its
 * row count, and the name label's wrap width follows the control's width.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.General;
using Jalmenex.InterfaceRs485.InfrastructureLayer.Adapters;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.InterfaceRs485.Views
{
    public class Rs485SlaveDeviceMetaDataView : UserControl, IMetaDataView<DeviceMetaData>
    {
        #region Fields

        /// <summary>
        /// Single source behind all four bindings; it is created inside components, so it is
        /// disposed with them.
        /// </summary>
        private readonly BindingSource _bindingSource;

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label modificationDateLabel;
        private Label groupLabel;
        private Label creationDateLabel;
        private Label authorLabel;
        private NDataGridView variablesNDataGridView;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn dataTypeColum;
        private DataGridViewTextBoxColumn registerColumn;
        private DataGridViewTextBoxColumn commentaryColumn;
        private PictureBox pictureBox1;
        private Label nameLabel;

        #endregion

        #region Properties

        [Bindable(true, BindingDirection.OneWay)]
        public DeviceTemplateMetaDataViewModel ViewModel
        {
            get { return _bindingSource.DataSource as DeviceTemplateMetaDataViewModel; }
            set
            {
                // A null assignment is ignored, leaving the previous device on screen.
                if (value == null)
                {
                    return;
                }

                _bindingSource.DataSource = value;
                // Forces every bound control to re-read its values; false means the property
                // layout is unchanged.
                _bindingSource.ResetBindings(false);
            }
        }

        #endregion

        /// <summary>
        /// Shows the device's name, dates and variables.
        /// </summary>
        public void DisplayMetaData(DeviceMetaData component)
        {
            // Dates use ToString in the current culture; each variable becomes a row whose
            // property names match the grid columns' DataPropertyName values.
            ViewModel = new DeviceTemplateMetaDataViewModel
            {
                HeaderText = component.Name, Image = component.Image, CreationData = component.CreationDateTime.ToString(),
                ModificationData = component.ModificationDateTime.ToString(),
                Pins = component.Variables.Select(item => new DevicePinViewModel
                    { Name = item.VariableName, Type = item.VariableDataType, Description = item.Comment, RegisterAdress = item.VariableRegister }).ToList()
            };
        }

        public Rs485SlaveDeviceMetaDataView()
        {
            // Created before InitializeComponent so that it exists when the binding source is
            // added to it below.
            components = new ContainerThatFirstClearBindings(this);
            InitializeComponent();

            _bindingSource = new BindingSource(components);
            nameLabel               .DataBindings.Add("Text", _bindingSource, "HeaderText", false, DataSourceUpdateMode.OnPropertyChanged);
            creationDateLabel       .DataBindings.Add("Text", _bindingSource, "CreationData", false, DataSourceUpdateMode.OnPropertyChanged);
            modificationDateLabel   .DataBindings.Add("Text", _bindingSource, "ModificationData", false, DataSourceUpdateMode.OnPropertyChanged);
            variablesNDataGridView.DataBindings.Add("DataSource", _bindingSource, "Pins", false, DataSourceUpdateMode.OnPropertyChanged);

            variablesNDataGridView.RowsAdded        += (obj, arg) => AutoHeightGrid(variablesNDataGridView);
            variablesNDataGridView.RowsRemoved      += (obj, arg) => AutoHeightGrid(variablesNDataGridView);
            variablesNDataGridView.DataBindingComplete += (sender, args) =>
            {
                // Runs after each rebinding so no row appears selected by default.
                variablesNDataGridView.ClearSelection();
            };

            // Header texts from resources replace the designer's placeholder headers.
            nameColumn.DataPropertyName = "Name";
            nameColumn.HeaderText = Properties.Resources.VariableName;
            nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            dataTypeColum.DataPropertyName = "Type";
            dataTypeColum.HeaderText = Properties.Resources.DataType;
            dataTypeColum.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            registerColumn.DataPropertyName = "RegisterAdress";
            registerColumn.HeaderText = Properties.Resources.RegisterAddress;
            registerColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            commentaryColumn.DataPropertyName = "Description";
            commentaryColumn.HeaderText = Properties.Resources.Commentary;

            // The designer text in these labels is cleared; they are also hidden in the layout.
            authorLabel.Text = string.Empty;
            groupLabel.Text = string.Empty;

            SizeChanged += OnSizeChanged;
        }

        private static void AutoHeightGrid(DataGridView grid)
        {
            // An empty size places no constraint, so the preferred height covers every row; for
            // example, a preferred height of 228 gives a grid height of 200.
            var size = grid.GetPreferredSize(new System.Drawing.Size());
            grid.Height = size.Height - 28;
        }

        private void OnSizeChanged(object sender ,EventArgs e)
        {
            // A height of 0 leaves height unlimited while the width cap makes the autosized label
            // wrap; a width of 574 yields 564, the designer width.
            nameLabel.MaximumSize = new System.Drawing.Size(Width - 10, 0);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout has seven rows: the name spans all columns in row 0, the picture spans rows 1 to
        /// 4, the dates sit in column 1, and the grid fills row 5 across all three columns.
        /// </summary>
        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            modificationDateLabel = new Label();
            groupLabel = new Label();
            creationDateLabel = new Label();
            authorLabel = new Label();
            variablesNDataGridView = new NDataGridView();
            nameColumn = new DataGridViewTextBoxColumn();
            dataTypeColum = new DataGridViewTextBoxColumn();
            registerColumn = new DataGridViewTextBoxColumn();
            commentaryColumn = new DataGridViewTextBoxColumn();
            pictureBox1 = new PictureBox();
            nameLabel = new Label();
            tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)variablesNDataGridView).BeginInit();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.Controls.Add(modificationDateLabel, 1, 2);
            tableLayoutPanel1.Controls.Add(groupLabel, 2, 2);
            tableLayoutPanel1.Controls.Add(creationDateLabel, 1, 1);
            tableLayoutPanel1.Controls.Add(authorLabel, 2, 1);
            tableLayoutPanel1.Controls.Add(variablesNDataGridView, 0, 5);
            tableLayoutPanel1.Controls.Add(pictureBox1, 0, 1);
            tableLayoutPanel1.Controls.Add(nameLabel, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 7;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
            tableLayoutPanel1.Size = new System.Drawing.Size(574, 587);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // modificationDateLabel
            // 
            modificationDateLabel.AutoSize = true;
            modificationDateLabel.Dock = DockStyle.Fill;
            modificationDateLabel.Location = new System.Drawing.Point(101, 63);
            modificationDateLabel.Margin = new Padding(10, 2, 10, 2);
            modificationDateLabel.Name = "modificationDateLabel";
            modificationDateLabel.Size = new System.Drawing.Size(92, 21);
            modificationDateLabel.TabIndex = 5;
            modificationDateLabel.Text = "Дата изменения";
            modificationDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupLabel
            // 
            groupLabel.AutoSize = true;
            groupLabel.Dock = DockStyle.Fill;
            groupLabel.Location = new System.Drawing.Point(213, 63);
            groupLabel.Margin = new Padding(10, 2, 10, 2);
            groupLabel.Name = "groupLabel";
            groupLabel.Size = new System.Drawing.Size(351, 21);
            groupLabel.TabIndex = 4;
            groupLabel.Text = "Группа";
            groupLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupLabel.Visible = false;
            // 
            // creationDateLabel
            // 
            creationDateLabel.AutoSize = true;
            creationDateLabel.Dock = DockStyle.Fill;
            creationDateLabel.Location = new System.Drawing.Point(101, 38);
            creationDateLabel.Margin = new Padding(10, 2, 10, 2);
            creationDateLabel.Name = "creationDateLabel";
            creationDateLabel.Size = new System.Drawing.Size(92, 21);
            creationDateLabel.TabIndex = 3;
            creationDateLabel.Text = "Дата создания";
            creationDateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // authorLabel
            // 
            authorLabel.AutoSize = true;
            authorLabel.Dock = DockStyle.Fill;
            authorLabel.Location = new System.Drawing.Point(213, 38);
            authorLabel.Margin = new Padding(10, 2, 10, 2);
            authorLabel.Name = "authorLabel";
            authorLabel.Size = new System.Drawing.Size(351, 21);
            authorLabel.TabIndex = 2;
            authorLabel.Text = "Автор";
            authorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            authorLabel.Visible = false;
            // 
            // variablesNDataGridView
            // 
            variablesNDataGridView.AllowUserToAddRows = false;
            variablesNDataGridView.AllowUserToDeleteRows = false;
            variablesNDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            variablesNDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            variablesNDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(225, 225, 225);
            variablesNDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            variablesNDataGridView.Columns.AddRange(new DataGridViewColumn[] { nameColumn, dataTypeColum, registerColumn, commentaryColumn });
            tableLayoutPanel1.SetColumnSpan(variablesNDataGridView, 3);
            variablesNDataGridView.Dock = DockStyle.Top;
            variablesNDataGridView.GridColor = System.Drawing.Color.FromArgb(180, 180, 180);
            variablesNDataGridView.Location = new System.Drawing.Point(12, 116);
            variablesNDataGridView.Margin = new Padding(12, 5, 5, 5);
            variablesNDataGridView.MultiSelect = false;
            variablesNDataGridView.Name = "variablesNDataGridView";
            variablesNDataGridView.ReadOnly = true;
            variablesNDataGridView.RowHeadersVisible = false;
            variablesNDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            variablesNDataGridView.Size = new System.Drawing.Size(557, 451);
            variablesNDataGridView.TabIndex = 6;
            // 
            // nameColumn
            // 
            nameColumn.HeaderText = "NameColumn";
            nameColumn.Name = "nameColumn";
            nameColumn.ReadOnly = true;
            // 
            // dataTypeColum
            // 
            dataTypeColum.HeaderText = "DataTypeColum";
            dataTypeColum.Name = "dataTypeColum";
            dataTypeColum.ReadOnly = true;
            // 
            // registerColumn
            // 
            registerColumn.HeaderText = "RegisterColumn";
            registerColumn.Name = "registerColumn";
            registerColumn.ReadOnly = true;
            // 
            // commentaryColumn
            // 
            commentaryColumn.HeaderText = "CommentaryColumn";
            commentaryColumn.Name = "commentaryColumn";
            commentaryColumn.ReadOnly = true;
            // 
            // pictureBox1
            // 
            pictureBox1.Dock = DockStyle.Fill;
            pictureBox1.Image = Properties.Resources.netDevice64;
            pictureBox1.Location = new System.Drawing.Point(12, 41);
            pictureBox1.Margin = new Padding(12, 5, 15, 5);
            pictureBox1.Name = "pictureBox1";
            tableLayoutPanel1.SetRowSpan(pictureBox1, 4);
            pictureBox1.Size = new System.Drawing.Size(64, 64);
            pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 7;
            pictureBox1.TabStop = false;
            // 
            // nameLabel
            // 
            nameLabel.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(nameLabel, 3);
            nameLabel.Dock = DockStyle.Fill;
            nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            nameLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            nameLabel.Location = new System.Drawing.Point(5, 5);
            nameLabel.Margin = new Padding(5);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new System.Drawing.Size(564, 26);
            nameLabel.TabIndex = 8;
            nameLabel.Text = "Название компонента";
            // 
            // Rs485SlaveDeviceMetaDataView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            Controls.Add(tableLayoutPanel1);
            Margin = new Padding(3, 20, 3, 3);
            Name = "Rs485SlaveDeviceMetaDataView";
            Size = new System.Drawing.Size(574, 587);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)variablesNDataGridView).EndInit();
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
