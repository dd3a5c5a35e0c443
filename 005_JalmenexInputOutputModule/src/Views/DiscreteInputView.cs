/*
 * Builds the settings page for a discrete input, with a comment box and a filter box bound both
 * ways to the presenter's Comment and FilterAsString. The filter panel is shown or hidden once, at
 * construction, from the presenter's FilterVisibled flag. The presenter gets a command that shows
 * its error messages in a dialog owned by this view. When the host asks the page to update the
 * model, it first reads the model's error text and then calls the presenter's UpdateValues. The
 * tree node is disposed together with the view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using Jalmenex.InputOutputModule.Presenters;

namespace Jalmenex.InputOutputModule.Views
{
    public class DiscreteInputView : UserControl, INodeContainer
    {
        private readonly DiscreteInputPresenter _presenter;
        private readonly TreeNodeEx _treeNode;

        #region Implementation of INodeContainer

        public Control TopControl
        {
            get { return null; }
        }

        public Control Content
        {
            get { return this; }
        }

        public void UpdateTreeNodeText()
        {
        }

        public void UpdateModelFromParameters(out string error)
        {
            // Errors are read before UpdateValues runs, so the returned text reflects the model as
            // it stood before this update.
            error = _presenter.Model.GetErrors();
            _presenter.UpdateValues();
        }

        public NTreeNode GetTreeNode()
        {
            return _treeNode;
        }

        public IModelInfo GetModelInfo()
        {
            return _presenter.Model;
        }

        public ValidationResult ValidateData()
        {
            return ValidationResult.Success;
        }

        #endregion

        /// <summary>
        /// Lays out the controls from the resource file only; no bindings or presenter exist on
        /// this path.
        /// </summary>
        public DiscreteInputView()
        {
            InitializeComponent();
            
        }

        internal DiscreteInputView(DiscreteInputPresenter presenter)
            :this()
        {
            // Created before the BindingSource below so that the container owns it and
            // Dispose(bool) releases it.
            components = new Container();

            _presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));
            
            _treeNode = new TreeNodeEx(this, new NCommand[] {  });

            var bindingSource = new BindingSource(components);
            bindingSource.Add(presenter);
            commentTextBox.DataBindings.Add(MVP.BaseViewModel.GetPropertyName<string>(
                () => commentTextBox.Text), bindingSource, MVP.BaseViewModel.GetPropertyName<string>(() => presenter.Comment));
            filterTextBox.DataBindings.Add(MVP.BaseViewModel.GetPropertyName<string>(
                () => filterTextBox.Text), bindingSource, MVP.BaseViewModel.GetPropertyName<string>(() => presenter.FilterAsString));

            // Read once here; a later change to the flag does not show or hide the panel.
            panel1.Visible = presenter.FilterVisibled;
            // Error dialogs opened by the presenter use this view as their owner window, so they
            // stay in front of it.
            presenter.SetShowErrorMessageCommand(new ActionCommand<string>(message =>
            {
                Jalmenex.ExternalInterfaces.MessageBoxEx.Show(message, Properties.Resources.InputError,
                    MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, this);
                
            }));

            // The tree node is not in components, so it is disposed separately when the view goes
            // away.
            Disposed += (sender, args) => { _treeNode.Dispose(); };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Codegen

        private System.ComponentModel.IContainer components;
        private Nevron.UI.WinForm.Controls.NTextBox commentTextBox;
        private System.Windows.Forms.Label commentLabel;
        private Nevron.UI.WinForm.Controls.NTextBox filterTextBox;
        private System.Windows.Forms.Label filterLabel;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Sizes, positions and captions come from the form's resource file, so layout changes
        /// belong there rather than here.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(DiscreteInputView));
            this.commentTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            this.commentLabel = new System.Windows.Forms.Label();
            this.filterTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            this.filterLabel = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // commentTextBox
            resources.ApplyResources(this.commentTextBox, "commentTextBox");
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lavender;
            this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.AntiAliasWithoutCompositing;
            this.commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // commentLabel
            resources.ApplyResources(this.commentLabel, "commentLabel");
            this.commentLabel.Name = "commentLabel";
            // filterTextBox
            resources.ApplyResources(this.filterTextBox, "filterTextBox");
            this.filterTextBox.Name = "filterTextBox";
            this.filterTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lavender;
            this.filterTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.AntiAliasWithoutCompositing;
            this.filterTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            // filterLabel
            resources.ApplyResources(this.filterLabel, "filterLabel");
            this.filterLabel.Name = "filterLabel";
            // panel1
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.filterLabel);
            this.panel1.Controls.Add(this.filterTextBox);
            this.panel1.Name = "panel1";
            // panel2
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.commentLabel);
            this.panel2.Controls.Add(this.commentTextBox);
            this.panel2.Name = "panel2";
            // DiscreteInputView
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "DiscreteInputView";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
