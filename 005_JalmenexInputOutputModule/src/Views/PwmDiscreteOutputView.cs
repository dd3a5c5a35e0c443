/*
 * Builds the settings page for a discrete output that can run in PWM mode. The mode combo box
 * lists the ModeDiscreteOutput values, and the PWM group box is enabled only while the presenter's
 * mode is PWM. The period and minimum impulse boxes are not data-bound: each passes its text to
 * the presenter when the box validates, and is then rewritten from the presenter's formatted
 * value. Rejected input shows a dialog and cancels validation, which keeps focus in the box. Only
 * the comment is bound both ways, and the host's update and validation calls always succeed, since
 * edits are applied as they happen.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;
using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Presenters;
using Jalmenex.InputOutputModule.Properties;

namespace Jalmenex.InputOutputModule.Views
{
    public class PwmDiscreteOutputView : UserControl, INodeContainer
    {
        private readonly PwmDiscreteOutputPresenter _presenter;
        private readonly TreeNodeEx _treeNode;
        public PwmDiscreteOutputView()
        {
            InitializeComponent();
        }

        internal PwmDiscreteOutputView(PwmDiscreteOutputPresenter presenter)
            : this()
        {
            if (presenter == null)
                throw new ArgumentNullException("presenter");

            _presenter = presenter;
            _treeNode = new TreeNodeEx(this, new NCommand[] { });

            // InitializeComponent leaves components unset; this container owns the BindingSource
            // for disposal.
            components = new Container();
            var bindingSource = new BindingSource(components);
            bindingSource.Add(presenter);
            commentTextBox.DataBindings.Add(MVP.BaseViewModel.GetPropertyName<string>(
                () => commentTextBox.Text), bindingSource, MVP.BaseViewModel.GetPropertyName<string>(() => presenter.Comment));

            // Fills the list with the enum's values, so SelectedItem can be set and read as a
            // ModeDiscreteOutput.
            workModeCombobox.FillComboBox<ModeDiscreteOutput>();

            workModeCombobox.SelectedIndexChanged += OnWorkModeComboboxSelectedIndexChanged;
            pwmPeriodTextBox.Validating += OnPwmPeriodTextBoxValidating;
            minPwmImpulseTextBox.Validating += OnMinPwmImpulseTextBoxValidating;

            commentLabel.Text = Properties.Resources.String2 + ":";
            // Falls back to an empty caption when the resource is null.
            pwmGroupBox.Text = Properties.Resources.PWMMode ?? "";
            workModeLabel.Text = Properties.Resources.OutputMode + ":";
            pwmPeriodLabel.Text = Properties.Resources.PWMTitle + ":";
            minImpulseLabel.Text = Properties.Resources.PWMMinImpulse + ":";

            // Loads the controls from the presenter first, then enables or disables the PWM group
            // from the stored mode.
            UpdateView();
            ApplyWorkModeVisualChanges(_presenter.WorkMode);

            Disposed += (sender, args) => { _treeNode.Dispose(); };
        }

        #region Event handling
        
        /// <summary>
        /// Sends the chosen mode to the presenter, which may reject it by throwing an exception.
        /// </summary>
        private void OnWorkModeComboboxSelectedIndexChanged(object sender, EventArgs e)
        {
            var newWorkMode = (ModeDiscreteOutput) (workModeCombobox.SelectedItem);

            try
            {
                _presenter.WorkMode = newWorkMode;
            }
            catch (Exception ex)
            {
                // After a rejection, UpdateView puts the presenter's mode back into the combo box
                // and rewrites the other boxes.
                ShowErrorMessage(ex.Message);
                UpdateView();
            }

            // Uses the presenter's mode rather than newWorkMode, so a rejected choice leaves the
            // group box matching the mode that was kept.
            ApplyWorkModeVisualChanges(_presenter.WorkMode);
        }

        private void ApplyWorkModeVisualChanges(ModeDiscreteOutput workMode)
        {
            pwmGroupBox.Enabled = workMode == ModeDiscreteOutput.PWM;
        }
        private void UpdateView()
        {
            // Each control is set from the presenter's string form, so the boxes show its
            // formatting, not what the user typed.
            workModeCombobox.SelectedItem = _presenter.WorkMode;
            pwmPeriodTextBox.Text = _presenter.PwmPeriodAsString;
            minPwmImpulseTextBox.Text = _presenter.PwmMinImpulseAsString;
            commentTextBox.Text = _presenter.Comment;
        }

        /// <summary>
        /// Example: typing text the presenter rejects shows the dialog, sets Cancel so focus stays,
        /// and the box returns to the last accepted period.
        /// </summary>
        private void OnPwmPeriodTextBoxValidating(object sender, CancelEventArgs e)
        {
            try
            {
                _presenter.ApplyPwmPeriod(pwmPeriodTextBox.Text);
            }
            catch(Exception exception)
            {
                ShowErrorMessage(exception.Message);
                e.Cancel = true;
            }
            // Runs on success and failure alike, so the box always shows the presenter's current
            // value.
            pwmPeriodTextBox.Text = _presenter.PwmPeriodAsString;
        }

        /// <summary>
        /// Same pattern as the period box, for the minimum impulse.
        /// </summary>
        private void OnMinPwmImpulseTextBoxValidating(object sender, CancelEventArgs e)
        {
            try
            {
                _presenter.ApplyMinImpulse(minPwmImpulseTextBox.Text);
            }
            catch (Exception exception)
            {
                ShowErrorMessage(exception.Message);
                e.Cancel = true;
            }
            // Runs on success and failure alike, so the box always shows the presenter's current
            // value.
            minPwmImpulseTextBox.Text = _presenter.PwmMinImpulseAsString;
        }

        /// <summary>
        /// The view is the dialog's owner, so the message stays in front of this page.
        /// </summary>
        private void ShowErrorMessage(string message)
        {
            MessageBoxEx.Show(message, Properties.Resources.InputError,
                MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, this);
        }

        #endregion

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

        /// <summary>
        /// The period, impulse and mode are applied during validation and selection, and the
        /// comment is bound, so there is nothing left to copy here.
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
        private Nevron.UI.WinForm.Controls.NComboBox workModeCombobox;
        private System.Windows.Forms.Label workModeLabel;
        private Nevron.UI.WinForm.Controls.NTextBox commentTextBox;
        private System.Windows.Forms.Label commentLabel;
        private Nevron.UI.WinForm.Controls.NGroupBox pwmGroupBox;
        private Nevron.UI.WinForm.Controls.NTextBox minPwmImpulseTextBox;
        private System.Windows.Forms.Label minImpulseLabel;
        private Nevron.UI.WinForm.Controls.NTextBox pwmPeriodTextBox;
        private System.Windows.Forms.Label pwmPeriodLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions, sizes and the Russian captions are fixed here; the constructor replaces the
        /// captions with resource text afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.workModeCombobox = new Nevron.UI.WinForm.Controls.NComboBox();
            this.workModeLabel = new System.Windows.Forms.Label();
            this.commentTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            this.commentLabel = new System.Windows.Forms.Label();
            this.pwmGroupBox = new Nevron.UI.WinForm.Controls.NGroupBox();
            this.minPwmImpulseTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            this.minImpulseLabel = new System.Windows.Forms.Label();
            this.pwmPeriodTextBox = new Nevron.UI.WinForm.Controls.NTextBox();
            this.pwmPeriodLabel = new System.Windows.Forms.Label();
            this.pwmGroupBox.SuspendLayout();
            this.SuspendLayout();
            // workModeCombobox
            this.workModeCombobox.ListProperties.ColumnOnLeft = false;
            this.workModeCombobox.Location = new System.Drawing.Point(235, 15);
            this.workModeCombobox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.workModeCombobox.Name = "workModeCombobox";
            this.workModeCombobox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lavender;
            this.workModeCombobox.Palette.BlendStyle = Nevron.UI.BlendStyle.AntiAliasWithoutCompositing;
            this.workModeCombobox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.workModeCombobox.Size = new System.Drawing.Size(140, 25);
            this.workModeCombobox.TabIndex = 3;
            this.workModeCombobox.Text = "nComboBox1";
            // workModeLabel
            this.workModeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.workModeLabel.Location = new System.Drawing.Point(9, 15);
            this.workModeLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.workModeLabel.Name = "workModeLabel";
            this.workModeLabel.Size = new System.Drawing.Size(218, 25);
            this.workModeLabel.TabIndex = 2;
            this.workModeLabel.Text = "Режим работы входа:";
            this.workModeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // commentTextBox
            this.commentTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.commentTextBox.Location = new System.Drawing.Point(113, 135);
            this.commentTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.commentTextBox.Multiline = true;
            this.commentTextBox.Name = "commentTextBox";
            this.commentTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lavender;
            this.commentTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.AntiAliasWithoutCompositing;
            this.commentTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.commentTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.commentTextBox.Size = new System.Drawing.Size(388, 96);
            this.commentTextBox.TabIndex = 12;
            // commentLabel
            this.commentLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.commentLabel.Location = new System.Drawing.Point(11, 135);
            this.commentLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.commentLabel.Name = "commentLabel";
            this.commentLabel.Size = new System.Drawing.Size(94, 23);
            this.commentLabel.TabIndex = 13;
            this.commentLabel.Text = "Комментарий:";
            this.commentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // pwmGroupBox
            this.pwmGroupBox.Controls.Add(this.minPwmImpulseTextBox);
            this.pwmGroupBox.Controls.Add(this.minImpulseLabel);
            this.pwmGroupBox.Controls.Add(this.pwmPeriodTextBox);
            this.pwmGroupBox.Controls.Add(this.pwmPeriodLabel);
            this.pwmGroupBox.Location = new System.Drawing.Point(10, 46);
            this.pwmGroupBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pwmGroupBox.Name = "pwmGroupBox";
            this.pwmGroupBox.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pwmGroupBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lavender;
            this.pwmGroupBox.Palette.BlendStyle = Nevron.UI.BlendStyle.AntiAliasWithoutCompositing;
            this.pwmGroupBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.pwmGroupBox.Size = new System.Drawing.Size(481, 83);
            this.pwmGroupBox.TabIndex = 14;
            this.pwmGroupBox.TabStop = false;
            this.pwmGroupBox.Text = "Режим ШИМ";
            // minPwmImpulseTextBox
            this.minPwmImpulseTextBox.Location = new System.Drawing.Point(225, 53);
            this.minPwmImpulseTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.minPwmImpulseTextBox.Name = "minPwmImpulseTextBox";
            this.minPwmImpulseTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lavender;
            this.minPwmImpulseTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.AntiAliasWithoutCompositing;
            this.minPwmImpulseTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.minPwmImpulseTextBox.Size = new System.Drawing.Size(117, 21);
            this.minPwmImpulseTextBox.TabIndex = 8;
            this.minPwmImpulseTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // minImpulseLabel
            this.minImpulseLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.minImpulseLabel.Location = new System.Drawing.Point(8, 52);
            this.minImpulseLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.minImpulseLabel.Name = "minImpulseLabel";
            this.minImpulseLabel.Size = new System.Drawing.Size(218, 23);
            this.minImpulseLabel.TabIndex = 11;
            this.minImpulseLabel.Text = "Минимальный импульс ШИМ:";
            this.minImpulseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // pwmPeriodTextBox
            this.pwmPeriodTextBox.Location = new System.Drawing.Point(225, 22);
            this.pwmPeriodTextBox.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.pwmPeriodTextBox.Name = "pwmPeriodTextBox";
            this.pwmPeriodTextBox.Palette.BaseScheme = Nevron.UI.WinForm.Controls.ColorScheme.Lavender;
            this.pwmPeriodTextBox.Palette.BlendStyle = Nevron.UI.BlendStyle.AntiAliasWithoutCompositing;
            this.pwmPeriodTextBox.Palette.Window = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.pwmPeriodTextBox.Size = new System.Drawing.Size(117, 21);
            this.pwmPeriodTextBox.TabIndex = 7;
            this.pwmPeriodTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // pwmPeriodLabel
            this.pwmPeriodLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pwmPeriodLabel.Location = new System.Drawing.Point(8, 22);
            this.pwmPeriodLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.pwmPeriodLabel.Name = "pwmPeriodLabel";
            this.pwmPeriodLabel.Size = new System.Drawing.Size(218, 23);
            this.pwmPeriodLabel.TabIndex = 9;
            this.pwmPeriodLabel.Text = "Период ШИМ:";
            this.pwmPeriodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // PwmDiscreteOutputView
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pwmGroupBox);
            this.Controls.Add(this.commentTextBox);
            this.Controls.Add(this.commentLabel);
            this.Controls.Add(this.workModeCombobox);
            this.Controls.Add(this.workModeLabel);
            this.Name = "PwmDiscreteOutputView";
            this.Size = new System.Drawing.Size(505, 239);
            this.pwmGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
