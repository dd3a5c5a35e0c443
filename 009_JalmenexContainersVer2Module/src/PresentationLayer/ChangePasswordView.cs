/*
 * Provides a WinForms view with two forms: one to reset a password from a single box, and one to
 * change a password using old, new and confirm boxes. TextChanged handlers enable each button only
 * when its inputs are valid, and an ErrorProvider flags a confirm box that does not match. Button
 * clicks pass the text to PasswordPresenter and await it. Afterwards the handler clears and
 * refocuses the field only if CanWritePassword is still true. Callers can switch both buttons
 * through CanWritePassword via IPasswordControl.
 */
using System;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.Properties;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    public class ChangePasswordView : UserControl, IPasswordControl
    {
        private readonly PasswordPresenter _presenter;

        private System.ComponentModel.IContainer components;

        public ChangePasswordView(PasswordPresenter presenter)
        {
            InitializeComponent();
            // The controls are already built by the time a null presenter throws.
            _presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));
        }

        public bool CanWritePassword
        {
            get
            {
                // Returns true only when both buttons are enabled. If a text handler has disabled
                // either one, this reads false even if nobody set it.
                return ResetButton.Enabled && ChangeButton.Enabled;
            }
            set
            {
                // Calls that arrive after the control is disposed are ignored, so the buttons are
                // never touched once they are gone.
                if (IsDisposed)
                    return;

                ResetButton.Enabled = value;
                ChangeButton.Enabled = value;
            }
        }

        /// <summary>
        /// The continuation after the await resumes on the UI thread, so the text box can be
        /// accessed there.
        /// </summary>
        private async void OnResetButtonClick(object sender, EventArgs e)
        {
            await _presenter.ResetPassword(ResetPasswordBox.Text);
            if (CanWritePassword)
            {
                // Clearing the box raises OnResetPasswordBoxTextChanged, which disables
                // ResetButton until new text is typed.
                ResetPasswordBox.Text = string.Empty;
                ResetPasswordBox.Focus();
            }
        }

        private async void OnChangeButtonClick(object sender, EventArgs e)
        {
            // Passes the confirm text as the new password, then the old password. The two
            // arguments are in that order.
            await _presenter.ChangePassword(ConfirmPasswordBox.Text, OldPasswordBox.Text);
            if (CanWritePassword)
            {
                // Only the old password is cleared. Its TextChanged handler then disables
                // ChangeButton while the new and confirm boxes keep their text.
                OldPasswordBox.Text = string.Empty;
                OldPasswordBox.Focus();
            }
        }

        private void OnConfirmOrNewPasswordBoxTextChanged(object sender, EventArgs e)
        {
            ChangeButton.Enabled = !string.IsNullOrEmpty(OldPasswordBox.Text) && IsNewPasswordConfirmed;
            // This handler is shared by the new and confirm boxes. A mismatch is shown only when
            // both are filled: "abc" against "abd" shows the message, while "abc" against "" shows
            // nothing.
            if (string.IsNullOrEmpty(NewPasswordBox.Text) || string.IsNullOrEmpty(ConfirmPasswordBox.Text))
            {
                ErrorProvider.SetError(ConfirmPasswordBox, string.Empty);
            }
            else if (!IsNewPasswordConfirmed)
            {
                ErrorProvider.SetError(ConfirmPasswordBox, Resources.PasswordsNotMatchValidationError);
            }
            else
            {
                ErrorProvider.SetError(ConfirmPasswordBox, string.Empty);
            }
        }

        private void OnResetPasswordBoxTextChanged(object sender, EventArgs e)
        {
            ResetButton.Enabled = !string.IsNullOrEmpty(ResetPasswordBox.Text);
        }

        private void OnOldPasswordBoxTextChanged(object sender, EventArgs e)
        {
            ChangeButton.Enabled = !string.IsNullOrEmpty(OldPasswordBox.Text) && IsNewPasswordConfirmed;
        }

        private bool IsNewPasswordConfirmed
        {
            // Requires a non-empty new password that equals the confirm text under current-culture
            // comparison.
            get { return !string.IsNullOrEmpty(NewPasswordBox.Text) && string.Equals(NewPasswordBox.Text, ConfirmPasswordBox.Text, StringComparison.CurrentCulture); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = (new System.ComponentModel.Container());
            System.ComponentModel.ComponentResourceManager resources = (new System.ComponentModel.ComponentResourceManager(typeof(ChangePasswordView)));
            this.ChangePasswordGroup = (new System.Windows.Forms.GroupBox());
            this.ConfirmPasswordToChangeLabel = (new System.Windows.Forms.Label());
            this.NewPasswordToChangeLabel = (new System.Windows.Forms.Label());
            this.ConfirmPasswordBox = (new System.Windows.Forms.TextBox());
            this.CurrentPasswordToChangeLabel = (new System.Windows.Forms.Label());
            this.ChangeButton = (new Nevron.UI.WinForm.Controls.NButton());
            this.OldPasswordBox = (new System.Windows.Forms.TextBox());
            this.NewPasswordBox = (new System.Windows.Forms.TextBox());
            this.ResetPasswordGroup = (new System.Windows.Forms.GroupBox());
            this.ResetButton = (new Nevron.UI.WinForm.Controls.NButton());
            this.ResetPasswordBox = (new System.Windows.Forms.TextBox());
            this.CurrentPasswordToResetLabel = (new System.Windows.Forms.Label());
            this.ErrorProvider = (new System.Windows.Forms.ErrorProvider(this.components));
            this.ChangePasswordGroup.SuspendLayout();
            this.ResetPasswordGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ChangePasswordGroup
            // 
            this.ChangePasswordGroup.Controls.Add(this.ConfirmPasswordToChangeLabel);
            this.ChangePasswordGroup.Controls.Add(this.NewPasswordToChangeLabel);
            this.ChangePasswordGroup.Controls.Add(this.ConfirmPasswordBox);
            this.ChangePasswordGroup.Controls.Add(this.CurrentPasswordToChangeLabel);
            this.ChangePasswordGroup.Controls.Add(this.ChangeButton);
            this.ChangePasswordGroup.Controls.Add(this.OldPasswordBox);
            this.ChangePasswordGroup.Controls.Add(this.NewPasswordBox);
            resources.ApplyResources(this.ChangePasswordGroup, "ChangePasswordGroup");
            this.ChangePasswordGroup.Name = "ChangePasswordGroup";
            this.ChangePasswordGroup.TabStop = false;
            // 
            // ConfirmPasswordToChangeLabel
            // 
            resources.ApplyResources(this.ConfirmPasswordToChangeLabel, "ConfirmPasswordToChangeLabel");
            this.ConfirmPasswordToChangeLabel.Name = "ConfirmPasswordToChangeLabel";
            // 
            // NewPasswordToChangeLabel
            // 
            resources.ApplyResources(this.NewPasswordToChangeLabel, "NewPasswordToChangeLabel");
            this.NewPasswordToChangeLabel.Name = "NewPasswordToChangeLabel";
            // 
            // ConfirmPasswordBox
            // 
            resources.ApplyResources(this.ConfirmPasswordBox, "ConfirmPasswordBox");
            this.ConfirmPasswordBox.Name = "ConfirmPasswordBox";
            this.ConfirmPasswordBox.UseSystemPasswordChar = true;
            this.ConfirmPasswordBox.TextChanged += new System.EventHandler(this.OnConfirmOrNewPasswordBoxTextChanged);
            // 
            // CurrentPasswordToChangeLabel
            // 
            resources.ApplyResources(this.CurrentPasswordToChangeLabel, "CurrentPasswordToChangeLabel");
            this.CurrentPasswordToChangeLabel.Name = "CurrentPasswordToChangeLabel";
            // 
            // ChangeButton
            // 
            resources.ApplyResources(this.ChangeButton, "ChangeButton");
            this.ChangeButton.ButtonProperties.TooltipInfo.ContentText = "Изменить и записать пароль в прибор";
            this.ChangeButton.Name = "ChangeButton";
            this.ChangeButton.UseVisualStyleBackColor = false;
            this.ChangeButton.Click += new System.EventHandler(this.OnChangeButtonClick);
            // 
            // OldPasswordBox
            // 
            resources.ApplyResources(this.OldPasswordBox, "OldPasswordBox");
            this.OldPasswordBox.Name = "OldPasswordBox";
            this.OldPasswordBox.UseSystemPasswordChar = true;
            this.OldPasswordBox.TextChanged += new System.EventHandler(this.OnOldPasswordBoxTextChanged);
            // 
            // NewPasswordBox
            // 
            resources.ApplyResources(this.NewPasswordBox, "NewPasswordBox");
            this.NewPasswordBox.Name = "NewPasswordBox";
            this.NewPasswordBox.UseSystemPasswordChar = true;
            this.NewPasswordBox.TextChanged += new System.EventHandler(this.OnConfirmOrNewPasswordBoxTextChanged);
            // 
            // ResetPasswordGroup
            // 
            this.ResetPasswordGroup.Controls.Add(this.ResetButton);
            this.ResetPasswordGroup.Controls.Add(this.ResetPasswordBox);
            this.ResetPasswordGroup.Controls.Add(this.CurrentPasswordToResetLabel);
            resources.ApplyResources(this.ResetPasswordGroup, "ResetPasswordGroup");
            this.ResetPasswordGroup.Name = "ResetPasswordGroup";
            this.ResetPasswordGroup.TabStop = false;
            // 
            // ResetButton
            // 
            resources.ApplyResources(this.ResetButton, "ResetButton");
            this.ResetButton.ButtonProperties.TooltipInfo.ContentText = "Сбросить пароль на приборе";
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.UseVisualStyleBackColor = false;
            this.ResetButton.Click += new System.EventHandler(this.OnResetButtonClick);
            // 
            // ResetPasswordBox
            // 
            resources.ApplyResources(this.ResetPasswordBox, "ResetPasswordBox");
            this.ResetPasswordBox.Name = "ResetPasswordBox";
            this.ResetPasswordBox.UseSystemPasswordChar = true;
            this.ResetPasswordBox.TextChanged += new System.EventHandler(this.OnResetPasswordBoxTextChanged);
            // 
            // CurrentPasswordToResetLabel
            // 
            resources.ApplyResources(this.CurrentPasswordToResetLabel, "CurrentPasswordToResetLabel");
            this.CurrentPasswordToResetLabel.Name = "CurrentPasswordToResetLabel";
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this.ErrorProvider, "ErrorProvider");
            // 
            // ChangePasswordView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ResetPasswordGroup);
            this.Controls.Add(this.ChangePasswordGroup);
            this.Name = "ChangePasswordView";
            this.ChangePasswordGroup.ResumeLayout(false);
            this.ChangePasswordGroup.PerformLayout();
            this.ResetPasswordGroup.ResumeLayout(false);
            this.ResetPasswordGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        private GroupBox ChangePasswordGroup;
        private GroupBox ResetPasswordGroup;
        private Label CurrentPasswordToResetLabel;
        private TextBox ResetPasswordBox;
        private Nevron.UI.WinForm.Controls.NButton ResetButton;
        private Label CurrentPasswordToChangeLabel;
        private Nevron.UI.WinForm.Controls.NButton ChangeButton;
        private TextBox OldPasswordBox;
        private TextBox NewPasswordBox;
        private Label ConfirmPasswordToChangeLabel;
        private Label NewPasswordToChangeLabel;
        private TextBox ConfirmPasswordBox;
        private ErrorProvider ErrorProvider;
    }
}
