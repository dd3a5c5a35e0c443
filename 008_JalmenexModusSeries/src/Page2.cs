using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.ModusSeries.Properties;
using MVP;

namespace Jalmenex.ModusSeries
{
    /// <summary>
    /// Wizard page that lists the chosen modules and shows the settings of the selected one. Its
    /// Tag is both its input, a collection of modules read on activation, and its output, the list
    /// built by StepForward.
    /// </summary>
    public class Page2 : UserControl, IPage2View, IWizardPage
    {
        private IContainer components;
        private NGroupBox nGroupBox2;
        internal NDataGridView listSelectedModule;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private NUIManagerController nuiManagerController1;
        private PropertyGrid propertyGrid;
        private Label labelNotParameters;
        private IWizard wizard;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Page2));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.nGroupBox2 = new Nevron.UI.WinForm.Controls.NGroupBox();
            this.listSelectedModule = new Nevron.UI.WinForm.Controls.NDataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nuiManagerController1 = new Nevron.UI.WinForm.Controls.NUIManagerController();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.labelNotParameters = new System.Windows.Forms.Label();
            this.nGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listSelectedModule)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuiManagerController1)).BeginInit();
            this.SuspendLayout();
            // 
            // nGroupBox2
            // 
            this.nGroupBox2.Controls.Add(this.listSelectedModule);
            this.nGroupBox2.Location = new System.Drawing.Point(8, 8);
            this.nGroupBox2.Name = "nGroupBox2";
            this.nGroupBox2.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VistaBlue;
            this.nGroupBox2.Palette.BlendStyle = Nevron.UI.BlendStyle.Schedule;
            this.nGroupBox2.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nGroupBox2.Size = new System.Drawing.Size(220, 255);
            this.nGroupBox2.Style = Nevron.UI.WinForm.Controls.GroupBoxStyle.Default;
            this.nGroupBox2.TabIndex = 21;
            this.nGroupBox2.TabStop = false;
            this.nGroupBox2.Text = "Выбранные модули";
            // 
            // listSelectedModule
            // 
            this.listSelectedModule.AllowUserToAddRows = false;
            this.listSelectedModule.AllowUserToDeleteRows = false;
            this.listSelectedModule.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            this.listSelectedModule.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.listSelectedModule.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.listSelectedModule.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.listSelectedModule.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.listSelectedModule.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.listSelectedModule.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.listSelectedModule.DefaultCellStyle = dataGridViewCellStyle3;
            this.listSelectedModule.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listSelectedModule.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            this.listSelectedModule.Location = new System.Drawing.Point(3, 16);
            this.listSelectedModule.MultiSelect = false;
            this.listSelectedModule.Name = "listSelectedModule";
            this.listSelectedModule.Palette = ((Nevron.UI.WinForm.Controls.NPalette)(resources.GetObject("listSelectedModule.Palette")));
            this.listSelectedModule.ReadOnly = true;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.listSelectedModule.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.listSelectedModule.RowHeadersVisible = false;
            this.listSelectedModule.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.listSelectedModule.Size = new System.Drawing.Size(214, 236);
            this.listSelectedModule.TabIndex = 0;
            this.listSelectedModule.TabStop = false;
            this.listSelectedModule.SelectionChanged += new System.EventHandler(this.OnSelectionChanged);
            // 
            // Column1
            // 
            this.Column1.FillWeight = 50.76142F;
            this.Column1.HeaderText = "Слот";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // Column2
            // 
            this.Column2.FillWeight = 149.2386F;
            this.Column2.HeaderText = "Название";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // nuiManagerController1
            // 
            this.nuiManagerController1.MenuOptions.DefaultFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.nuiManagerController1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.VistaBlue;
            this.nuiManagerController1.Palette.BlendStyle = Nevron.UI.BlendStyle.Schedule;
            this.nuiManagerController1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nuiManagerController1.PredefinedFrame = Nevron.UI.WinForm.Controls.PredefinedFrame.Flat;
            this.nuiManagerController1.TopLevelControl = this;
            // 
            // propertyGrid
            // 
            this.propertyGrid.Location = new System.Drawing.Point(234, 14);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(303, 249);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // labelNotParameters
            // 
            this.labelNotParameters.AutoSize = true;
            this.labelNotParameters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelNotParameters.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labelNotParameters.Location = new System.Drawing.Point(325, 128);
            this.labelNotParameters.Name = "labelNotParameters";
            this.labelNotParameters.Size = new System.Drawing.Size(131, 13);
            this.labelNotParameters.TabIndex = 22;
            this.labelNotParameters.Text = "Параметры отсутствуют";
            this.labelNotParameters.Visible = false;
            // 
            // Page2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelNotParameters);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.nGroupBox2);
            this.Name = "Page2";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(545, 272);
            this.nGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listSelectedModule)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nuiManagerController1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region IPage2View Members

        public event EventHandler SelectionModuleChanged;
        public event EventHandler Activated;

        public NDataGridView ListModule
        {
            get { return listSelectedModule; }
        }

        #endregion

        #region Методы

        [EnvironmentPermission(SecurityAction.LinkDemand, Unrestricted = true)]
        public Page2()
        {
            InitializeComponent();
            propertyGrid.BackColor = nuiManagerController1.Palette.Control;

            // The presenter is not stored. It stays alive because its handlers are attached to
            // this page's events.
            new Page2Presenter(this);

            Load += (sender, args) =>
                {
                    Extensions.ResizeDescriptionArea(propertyGrid, 4);
                };
        }

        #endregion

        #region IWizardPage Members

        public bool IsSkip => false;

        public string Title
        {
            get
            {
                return "Настройка параметров модулей";
            }
        }

        /// <summary>
        /// Gets or sets the wizard owning the wizard page.
        /// </summary>
        public IWizard Wizard
        {
            get { return wizard; }
            set
            {
                this.wizard = value;
            }
        }

        /// <summary>
        /// Copies the row Tags in display order into Tag. A row whose Tag is not an
        /// IModuleDescription adds null. It always returns true, so this page never blocks moving
        /// on.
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
            // Copied to a local so that a handler removed between the null check and the call
            // cannot cause a NullReferenceException.
            EventHandler handler = Activated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void OnSteppingToPrevious()
        {
        }

        /// <summary>
        /// Activates the wizard page.
        /// </summary>
        public void Activate()
        {
        }

        /// <summary>
        /// Finishes the wizard. If this method returns true the wizard will terminate and commit its result.
        /// </summary>
        public bool Finish()
        {
            return true;
        }

        #endregion

        void OnSelectionChanged(object sender, EventArgs e)
        {
            EventHandler handler = SelectionModuleChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// With null, the grid is hidden and the "no parameters" label shown instead, so the page
        /// never shows an empty grid.
        /// </summary>
        public void ShowParameters(object obj)
        {
            bool visible = obj != null;
            propertyGrid.Visible = visible;
            labelNotParameters.Visible = !visible;
            propertyGrid.SelectedObject = obj;
        }

        /// <summary>
        /// Both explicit Tag implementations map to Control.Tag, so the wizard and the presenter
        /// read and write one shared slot.
        /// </summary>
        object IPage2View.Tag
        {
            get { return this.Tag; }
            set { Tag = value; }
        }

        object IWizardPage.Tag
        {
            get { return this.Tag; }
            set { this.Tag = value; }
        }
    }

#if MODUS_SERIES_OWN_COPIES // ParameterProperties and 019's ListTypeConverter and ObjectEventArgs are built
    /// <summary>
    /// The converter makes PropertyGrid show each parameter in the list as its own row, instead of
    /// the members of List.
    /// </summary>
    [TypeConverter(typeof(ListTypeConverter))]
    public class ListProperties : List<IParameterInfo>
    {
        public ListProperties(IEnumerable<IParameterInfo> collection)
            : base(collection)
        {
        }
    }

    public class ListTypeConverter : TypeConverter
    {
        #region Override

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// A value that is not an ICollection&lt;IParameterInfo&gt; yields an empty collection, so
        /// the grid shows no rows rather than failing.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var properties = new List<PropertyDescriptor>();
            ICollection<IParameterInfo> list = value as ICollection<IParameterInfo>;
            if (list != null)
            {
                foreach (IParameterInfo parameter in list)
                {
                    properties.Add(new ParameterPropertyDescriptor(parameter));
                }
            }

            return new PropertyDescriptorCollection(properties.ToArray(), false);
        }

        #endregion

        protected class ParameterPropertyDescriptor : SimplePropertyDescriptor, IParameterPropertyDescriptor
        {
            IParameterInfo item;

            public IParameterInfo Parameter
            {
                get { return item; }
            }

            public ParameterPropertyDescriptor(IParameterInfo item)
                : base(item.GetType(), item.Name, item.GetType())
            {
                this.item = item;
                // These attributes put the parameter under its GroupName heading and show
                // Descriptor in the grid's description area.
                this.AttributeArray = new Attribute[] { new CategoryAttribute(item.GroupName), new DescriptionAttribute(item.Descriptor) };
            }

            #region Override

            public override object GetValue(object component)
            {
                return item.Value;
            }

            /// <summary>
            /// An Error already set on the parameter is shown and cleared instead of storing the
            /// value. That edit is discarded, and the next edit is stored.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                if (!string.IsNullOrEmpty(item.Error))
                {
                    MessageBox.Show(item.Error, Properties.Resources.String1, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    item.Error = null;
                }
                else
                {
                    item.Value = value;
                }
            }

            #endregion
        }
    }

    /// <summary>
    /// Carries one object in Tag, such as a module to add or one or more rows to delete.
    /// </summary>
    public class ObjectEventArgs : EventArgs
    {
        private object obj;

        public object Tag
        {
            get { return this.obj; }
        }

        public ObjectEventArgs(object tag)
        {
            this.obj = tag;
        }

    }
#endif
}
