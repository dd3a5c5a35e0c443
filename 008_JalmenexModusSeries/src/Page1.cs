using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.ModusSeries.Properties;

namespace Jalmenex.ModusSeries
{
    /// <summary>
    /// Wizard page that picks modules from the available list into the slots. Its Tag is its input,
    /// {available, selected, max}, read on load, and its output, the list built by StepForward.
    /// </summary>
    public class Page1 : UserControl, IPage1View, IWizardPage
    {
        private NGroupBox nGroupBox1;
        private NGroupBox nGroupBox2;
        internal NDataGridView listModule;
        internal NDataGridView listSelectedModule;
        internal NButton buttonAdd;
        internal NButton buttonDelete;
        private NButton buttonUp;
        private NButton buttonDown;
        private Label labelMaxCount;
        private Label labelDescription;
        private IWizard wizard;
        private int maxCount;

        private void InitializeComponent()
        {
            this.nGroupBox1 = new NGroupBox();
            this.nGroupBox2 = new NGroupBox();
            this.listModule = new NDataGridView();
            this.listSelectedModule = new NDataGridView();
            this.buttonAdd = new NButton();
            this.buttonDelete = new NButton();
            this.buttonUp = new NButton();
            this.buttonDown = new NButton();
            this.labelMaxCount = new Label();
            this.labelDescription = new Label();
            this.SuspendLayout();
            // 
            // nGroupBox1
            // 
            this.nGroupBox1.Controls.Add(this.listModule);
            this.nGroupBox1.Location = new System.Drawing.Point(8, 8);
            this.nGroupBox1.Size = new System.Drawing.Size(240, 220);
            this.nGroupBox1.Text = "Доступные модули";
            // 
            // listModule
            // 
            InitializeList(this.listModule, "Название", "Входы", "Выходы");
            this.listModule.SelectionChanged += (sender, e) =>
            {
                if (this.listModule.SelectedRows.Count > 0)
                    ModuleSelectionChanged?.Invoke(this, EventArgs.Empty);
            };
            // 
            // buttonAdd, buttonDelete
            // 
            this.buttonAdd.Location = new System.Drawing.Point(256, 80);
            this.buttonAdd.Size = new System.Drawing.Size(32, 24);
            this.buttonAdd.Text = ">";
            this.buttonAdd.Click += (sender, e) =>
            {
                if (this.listModule.SelectedRows.Count > 0 && this.listSelectedModule.Rows.Count < this.maxCount)
                    AddingItem?.Invoke(this, new ObjectEventArgs(this.listModule.SelectedRows[0].Tag));
            };
            this.buttonDelete.Location = new System.Drawing.Point(256, 112);
            this.buttonDelete.Size = new System.Drawing.Size(32, 24);
            this.buttonDelete.Text = "<";
            this.buttonDelete.Click += (sender, e) =>
            {
                if (this.listSelectedModule.SelectedRows.Count > 0)
                    DeletingItem?.Invoke(this, new ObjectEventArgs(new ArrayList(this.listSelectedModule.SelectedRows)));
            };
            // 
            // nGroupBox2
            // 
            this.nGroupBox2.Controls.Add(this.listSelectedModule);
            this.nGroupBox2.Location = new System.Drawing.Point(296, 8);
            this.nGroupBox2.Size = new System.Drawing.Size(200, 220);
            this.nGroupBox2.Text = "Выбранные модули";
            // 
            // listSelectedModule
            // 
            InitializeList(this.listSelectedModule, "Слот", "Название");
            this.listSelectedModule.MultiSelect = true;
            this.listSelectedModule.Columns[0].ValueType = typeof(int);
            // 
            // buttonUp, buttonDown
            // 
            this.buttonUp.Image = Resources.view_sort_ascending;
            this.buttonUp.Location = new System.Drawing.Point(504, 80);
            this.buttonUp.Size = new System.Drawing.Size(32, 24);
            this.buttonUp.Click += (sender, e) => MovingUp?.Invoke(this, EventArgs.Empty);
            this.buttonDown.Image = Resources.view_sort_descending;
            this.buttonDown.Location = new System.Drawing.Point(504, 112);
            this.buttonDown.Size = new System.Drawing.Size(32, 24);
            this.buttonDown.Click += (sender, e) => MovingDown?.Invoke(this, EventArgs.Empty);
            // 
            // labelMaxCount, labelDescription
            // 
            this.labelMaxCount.AutoSize = true;
            this.labelMaxCount.Location = new System.Drawing.Point(296, 232);
            this.labelDescription.Location = new System.Drawing.Point(8, 232);
            this.labelDescription.Size = new System.Drawing.Size(280, 36);
            // 
            // Page1
            // 
            this.Controls.AddRange(new Control[] { this.nGroupBox1, this.buttonAdd, this.buttonDelete, this.nGroupBox2, this.buttonUp, this.buttonDown, this.labelMaxCount, this.labelDescription });
            this.Name = "Page1";
            this.Padding = new Padding(5);
            this.Size = new System.Drawing.Size(545, 272);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static void InitializeList(NDataGridView list, params string[] headers)
        {
            list.AllowUserToAddRows = false;
            list.AllowUserToDeleteRows = false;
            list.AllowUserToResizeRows = false;
            list.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            list.Dock = DockStyle.Fill;
            list.MultiSelect = false;
            list.ReadOnly = true;
            list.RowHeadersVisible = false;
            list.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (string header in headers)
                list.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = header, SortMode = DataGridViewColumnSortMode.NotSortable });
        }

        public Page1()
        {
            InitializeComponent();

            // The presenter is not stored. It stays alive because its handlers are attached to
            // this page's events.
            new Page1Presenter(this);
        }

        #region IPage1View Members

        public event EventHandler ModuleSelectionChanged;
        public event EventHandler MovingDown;
        public event EventHandler MovingUp;
        public event EventHandler<ObjectEventArgs> AddingItem;
        public event EventHandler<ObjectEventArgs> DeletingItem;

        public NDataGridView ListModule
        {
            get { return listModule; }
        }

        public NDataGridView ListSelectedModule
        {
            get { return listSelectedModule; }
        }

        /// <summary>
        /// A module is added only while a slot is free.
        /// </summary>
        public void UpdateForm()
        {
            buttonAdd.Enabled = listSelectedModule.Rows.Count < maxCount;
            buttonDelete.Enabled = buttonUp.Enabled = buttonDown.Enabled = listSelectedModule.Rows.Count > 0;
        }

        public void SetMaxModuleCount(int max)
        {
            maxCount = max;
            labelMaxCount.Text = "Максимальное количество модулей: " + max;
            UpdateForm();
        }

        public void SetDescription(string text)
        {
            labelDescription.Text = text;
        }

        #endregion

        #region IWizardPage Members

        public string Title
        {
            get { return "Выбор модулей"; }
        }

        public bool IsSkip => false;

        public IWizard Wizard
        {
            get { return wizard; }
            set { wizard = value; }
        }

        /// <summary>
        /// Copies the row Tags in slot order into Tag, the next page's input.
        /// </summary>
        public bool StepForward()
        {
            List<IModuleDescription> list = new List<IModuleDescription>();
            foreach (DataGridViewRow row in listSelectedModule.Rows)
            {
                list.Add(row.Tag as IModuleDescription);
            }
            this.Tag = list;
            return true;
        }

        public void OnSteppedFromPrevious()
        {
        }

        public void OnSteppingToPrevious()
        {
        }

        public void Activate()
        {
        }

        public bool Finish()
        {
            return true;
        }

        #endregion

        object IPage1View.Tag
        {
            get { return this.Tag; }
            set { this.Tag = value; }
        }

        object IWizardPage.Tag
        {
            get { return this.Tag; }
            set { this.Tag = value; }
        }
    }
}
