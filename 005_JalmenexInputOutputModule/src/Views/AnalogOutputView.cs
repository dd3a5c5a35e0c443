/*
 * Builds the settings page for an analog output, which edits only a comment. The page is a text
 * box bound both ways to the presenter's Comment through a BindingSource. Through INodeContainer
 * it returns itself as content, its own tree node and the presenter's model. Validation and model
 * update always succeed with no error, because the binding already carries the comment. The tree
 * node is created with the view and disposed when the view is disposed.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using Jalmenex.InputOutputModule.Presenters;
using Jalmenex.InputOutputModule.Properties;

namespace Jalmenex.InputOutputModule.Views
{
    public class AnalogOutputView : UserControl, INodeContainer
    {
        private readonly AnalogOutputPresenter _presenter;
        private readonly TreeNodeEx _treeNode;
        /// <summary>
        /// Creates only the controls; the presenter constructor chains here so the text box and
        /// label exist before bindings and captions are set.
        /// </summary>
        private AnalogOutputView()
        {
            InitializeComponent();
        }

        internal AnalogOutputView(AnalogOutputPresenter presenter) : this()
        {
            if (presenter == null)
                throw new ArgumentNullException("presenter");

            _presenter = presenter;
            _treeNode = new TreeNodeEx(this, new NCommand[] { });

            // InitializeComponent leaves components unset, so a container is made here to own the
            // BindingSource and let Dispose(bool) release it.
            components = new Container();
            var bindingSource = new BindingSource(components);
            bindingSource.Add(presenter);
            commentTextBox.DataBindings.Add(MVP.BaseViewModel.GetPropertyName<string>(
                () => commentTextBox.Text), bindingSource, MVP.BaseViewModel.GetPropertyName<string>(() => presenter.Comment));
            // Replaces the designer's fixed caption with the localized resource text plus a colon.
            commentLabel.Text = Properties.Resources.String2 + ":";
            // The tree node is not held in components, so it needs its own disposal hook.
            Disposed += (sender, args) => { _treeNode.Dispose(); };
        }

        #region Implementation of INodeContainer

        public Control TopControl
        {
            // Null tells the host there is no control to show above the content.
            get { return null; }
        }

        public Control Content
        {
            get { return this; }
        }

        public void UpdateTreeNodeText()
        {
        }

        /// <summary>
        /// Nothing to copy, since the comment binding already writes to the presenter; the error is
        /// always empty.
        /// </summary>
        public void UpdateModelFromParameters(out string error)
        {
            error = string.Empty;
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
        
        #region Codegen

        private System.ComponentModel.IContainer components;
        private Nevron.UI.WinForm.Controls.NTextBox commentTextBox;
        private System.Windows.Forms.Label commentLabel;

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
            this.commentLabel = new System.Windows.Forms.Label();
            this.commentTextBox = new Nevron.UI.WinForm.Controls.NTextBox();

            this.SuspendLayout();

            this.commentLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.commentLabel.Location = new System.Drawing.Point(10, 7);
            this.commentLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(100, 21);
            this.commentLabel.TabIndex = 9;
            this.commentLabel.Text = "Комментарий:";
            this.commentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commentTextBox.Location = new System.Drawing.Point(118, 7);
            this.commentTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.commentTextBox.Multiline = true;
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lavender;
            this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.AntiAliasWithoutCompositing;
            this.commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.commentTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.commentTextBox.Size = new System.Drawing.Size(500, 96);
            this.commentTextBox.TabIndex = 8;

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.commentLabel);
            this.Controls.Add(this.commentTextBox);
            this.Name = "AnalogOutputView";
            this.Size = new System.Drawing.Size(623, 109);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
