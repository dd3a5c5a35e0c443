namespace Jalmenex.Visualization
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Nevron.Diagram.WinForm;
    using Nevron.UI;
    using Nevron.UI.WinForm.Controls;

    using Jalmenex.ExternalInterfaces;
    using Jalmenex.Visualization.Factories;
    using Jalmenex.Visualization.Managers;
    using Jalmenex.Visualization.Presenters;

    public partial class ManagerScreensView : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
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
            this.nToolbar1 = new Nevron.UI.WinForm.Controls.NToolbar();
            this.commandEdit = new Nevron.UI.WinForm.Controls.NCommand();
            this.commandUp = new Nevron.UI.WinForm.Controls.NCommand();
            this.commandDown = new Nevron.UI.WinForm.Controls.NCommand();
            this.commandScaleDown = new Nevron.UI.WinForm.Controls.NCommand();
            this.commandBaseScale = new Nevron.UI.WinForm.Controls.NCommand();
            this.commandScaleUp = new Nevron.UI.WinForm.Controls.NCommand();
            this.comboScaleBase = new Nevron.UI.WinForm.Controls.NComboBoxCommand();
            this.nuiPanel1 = new Nevron.UI.WinForm.Controls.NUIPanel();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.nSplitter1 = new Nevron.UI.WinForm.Controls.NSplitter();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nuiPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // nToolbar1
            // 
            this.nToolbar1.BackgroundType = Nevron.UI.WinForm.Controls.BackgroundType.Group;
            this.nToolbar1.Commands.AddRange(new Nevron.UI.WinForm.Controls.NCommand[] {
            this.commandEdit,
            this.commandUp,
            this.commandDown,
            this.commandScaleDown,
            this.commandBaseScale,
            this.commandScaleUp,
            this.comboScaleBase});
            this.nToolbar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nToolbar1.HasGripper = false;
            this.nToolbar1.Location = new System.Drawing.Point(0, 0);
            this.nToolbar1.Margin = new System.Windows.Forms.Padding(0);
            this.nToolbar1.Name = "nToolbar1";
            this.nToolbar1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Blue;
            this.nToolbar1.Palette.BlendStyle = Nevron.UI.BlendStyle.Office2007;
            this.nToolbar1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nToolbar1.Size = new System.Drawing.Size(208, 26);
            this.nToolbar1.Text = "nToolbar1";
            // 
            // commandEdit
            // 
            this.commandEdit.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.Doc_Edit;
            this.commandEdit.Properties.TooltipImage = false;
            this.commandEdit.Properties.TooltipText = "Редактировать";
            this.commandEdit.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler(this.OnEditItem);
            // 
            // commandUp
            // 
            this.commandUp.Properties.BeginGroup = true;
            this.commandUp.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.view_sort_descending;
            this.commandUp.Properties.TooltipImage = false;
            this.commandUp.Properties.TooltipText = "Переместить на уровень выше";
            this.commandUp.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler(this.OnUpItem);
            // 
            // commandDown
            // 
            this.commandDown.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.view_sort_ascending;
            this.commandDown.Properties.TooltipImage = false;
            this.commandDown.Properties.TooltipText = "Переместить на уровень ниже";
            this.commandDown.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler(this.OnDownItem);
            // 
            // commandScaleDown
            // 
            this.commandScaleDown.Properties.BeginGroup = true;
            this.commandScaleDown.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.Search_Del;
            this.commandScaleDown.Properties.TooltipText = "Уменьшить масштаб";
            this.commandScaleDown.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler(this.OnScaleLess);
            // 
            // commandBaseScale
            // 
            this.commandBaseScale.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.Image;
            this.commandBaseScale.Properties.TooltipText = "Оригинальный размер";
            this.commandBaseScale.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler(this.OnScaleNone);
            // 
            // commandScaleUp
            // 
            this.commandScaleUp.Properties.ImageInfo.Image = global::Jalmenex.Visualization.Properties.Resources.Search_Add;
            this.commandScaleUp.Properties.TooltipText = "Увеличить масштаб";
            this.commandScaleUp.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler(this.OnScaleMore);
            // 
            // comboScaleBase
            // 
            this.comboScaleBase.ControlText = "";
            this.comboScaleBase.Editable = true;
            this.comboScaleBase.ListProperties.ColumnOnLeft = false;
            this.comboScaleBase.PrefferedWidth = 60;
            this.comboScaleBase.Properties.ShowArrowStyle = Nevron.UI.WinForm.Controls.ShowArrowStyle.InDropDownMode;
            this.comboScaleBase.Properties.TooltipText = "Выбрать масштаб";
            // 
            // nuiPanel1
            // 
            this.nuiPanel1.Border.Style = Nevron.UI.BorderStyle3D.Raised;
            this.nuiPanel1.Controls.Add(this.nToolbar1);
            this.nuiPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.nuiPanel1.Location = new System.Drawing.Point(0, 0);
            this.nuiPanel1.Name = "nuiPanel1";
            this.nuiPanel1.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Blue;
            this.nuiPanel1.Palette.BlendStyle = Nevron.UI.BlendStyle.Office2007;
            this.nuiPanel1.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.nuiPanel1.Size = new System.Drawing.Size(367, 26);
            this.nuiPanel1.TabIndex = 2;
            this.nuiPanel1.Text = "nuiPanel1";
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.propertyGrid.Location = new System.Drawing.Point(0, 188);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid.Size = new System.Drawing.Size(367, 198);
            this.propertyGrid.TabIndex = 4;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // nSplitter1
            // 
            this.nSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.nSplitter1.Location = new System.Drawing.Point(0, 183);
            this.nSplitter1.MinimumSize = new System.Drawing.Size(34, 5);
            this.nSplitter1.Name = "nSplitter1";
            this.nSplitter1.Size = new System.Drawing.Size(367, 5);
            this.nSplitter1.TabIndex = 5;
            this.nSplitter1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(367, 157);
            this.panel1.TabIndex = 6;
            // 
            // ManagerScreensView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.nSplitter1);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.nuiPanel1);
            this.Name = "ManagerScreensView";
            this.Size = new System.Drawing.Size(367, 386);
            this.Enter += new System.EventHandler(this.OnActivate);
            this.nuiPanel1.ResumeLayout(false);
            this.nuiPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #region Properties

        internal DiagramScreensPresenter Presenter
        {
            get { return _presenter; }
        }

        internal NToolbar Toolbar
        {
            get { return nToolbar1; }
        }
        #endregion
        #endregion

        private Nevron.UI.WinForm.Controls.NToolbar nToolbar1;
        private Nevron.UI.WinForm.Controls.NCommand commandEdit;
        private Nevron.UI.WinForm.Controls.NUIPanel nuiPanel1;
        private Nevron.UI.WinForm.Controls.NCommand commandUp;
        private Nevron.UI.WinForm.Controls.NCommand commandDown;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private Nevron.UI.WinForm.Controls.NSplitter nSplitter1;
        private System.Windows.Forms.Panel panel1;
        private Nevron.UI.WinForm.Controls.NCommand commandScaleDown;
        private Nevron.UI.WinForm.Controls.NCommand commandBaseScale;
        private Nevron.UI.WinForm.Controls.NCommand commandScaleUp;
        private Nevron.UI.WinForm.Controls.NComboBoxCommand comboScaleBase;
    }
}
