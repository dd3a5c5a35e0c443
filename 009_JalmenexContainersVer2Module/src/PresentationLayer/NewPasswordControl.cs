/*
 * Provides a user control for entering a new password twice. WriteButton is enabled only when both
 * entries are non-empty and equal, and an ErrorProvider flags a mismatch. Clicking the button
 * passes the new password to PasswordPresenter. The control owns a CancellationTokenSource, which
 * is cancelled and disposed when its Disposed event fires.
 */
using System;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.Properties;
using System.Threading;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    public class NewPasswordControl : UserControl, IPasswordControl
    {
        private readonly PasswordPresenter _presenter;
        private readonly CancellationTokenSource _cancellationTokenSource;

        private System.ComponentModel.IContainer components;

        public NewPasswordControl(PasswordPresenter presenter)
        {
            InitializeComponent();

            _presenter = presenter;
            // Ties the lifetime of the token source to the control, so it is released when the
            // control is disposed.
            Disposed += OnPasswordControlDisposed;
            _cancellationTokenSource = new CancellationTokenSource();
        }

        public bool CanWritePassword
        {
            get
            {
                // Reflects the button's current state, which the text handler also rewrites on
                // every edit.
                return WriteButton.Enabled;
            }
            set
            {
                if (!IsDisposed)
                {
                    WriteButton.Enabled = value;
                }
            }
        }

        private void OnPasswordControlDisposed(object sender, EventArgs e)
        {
            try
            {
                // Cancel comes before Dispose. The catch handles a source that was already
                // disposed, so a repeated run does not throw.
                _cancellationTokenSource.Cancel();
                _cancellationTokenSource.Dispose();
            }
            catch (ObjectDisposedException) { }
        }

        private void OnNewAndConfrimTextChanged(object sender, EventArgs e)
        {
            // The button state doubles as the validity flag that the check below reads.
            WriteButton.Enabled = !string.IsNullOrEmpty(NewPasswordBox.Text) && string.Equals(NewPasswordBox.Text, ConfirmPasswordBox.Text, StringComparison.CurrentCulture);

            // While either box is empty, any error is cleared and the mismatch check is skipped.
            if (string.IsNullOrEmpty(NewPasswordBox.Text) || string.IsNullOrEmpty(ConfirmPasswordBox.Text))
            {
                ErrorProvider.SetError(ConfirmPasswordBox, string.Empty);
                return;
            }

            // Both boxes are filled here, so a disabled button means the two entries differ.
            if (!WriteButton.Enabled)
            {
                ErrorProvider.SetError(ConfirmPasswordBox, Resources.PasswordsNotMatchValidationError);
            }
            else
            {
                ErrorProvider.SetError(ConfirmPasswordBox, string.Empty);
            }
        }

        private async void OnWriteButtonClick(object sender, EventArgs e)
        {
            // Sends only the new box's text. The confirm box is used only for validation.
            await _presenter.WritePassword(NewPasswordBox.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = (new System.ComponentModel.Container());
            System.ComponentModel.ComponentResourceManager resources = (new System.ComponentModel.ComponentResourceManager(typeof(NewPasswordControl)));
            this.ConfirmPasswordPanel = (new System.Windows.Forms.Panel());
            this.ConfirmPasswordLabel = (new System.Windows.Forms.Label());
            this.ConfirmPasswordBox = (new System.Windows.Forms.TextBox());
            this.NewPasswordPanel = (new System.Windows.Forms.Panel());
            this.NewPasswordLabel = (new System.Windows.Forms.Label());
            this.NewPasswordBox = (new System.Windows.Forms.TextBox());
            this.PaddingPanel = (new System.Windows.Forms.Panel());
            this.WriteButton = (new Nevron.UI.WinForm.Controls.NButton());
            this.ButtonPanel = (new System.Windows.Forms.Panel());
            this.ErrorProvider = (new System.Windows.Forms.ErrorProvider(this.components));
            this.ConfirmPasswordPanel.SuspendLayout();
            this.NewPasswordPanel.SuspendLayout();
            this.ButtonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // ConfirmPasswordPanel
            // 
            resources.ApplyResources(this.ConfirmPasswordPanel, "ConfirmPasswordPanel");
            this.ConfirmPasswordPanel.Controls.Add(this.ConfirmPasswordLabel);
            this.ConfirmPasswordPanel.Controls.Add(this.ConfirmPasswordBox);
            this.ConfirmPasswordPanel.Name = "ConfirmPasswordPanel";
            // 
            // ConfirmPasswordLabel
            // 
            resources.ApplyResources(this.ConfirmPasswordLabel, "ConfirmPasswordLabel");
            this.ConfirmPasswordLabel.Name = "ConfirmPasswordLabel";
            this.ConfirmPasswordLabel.TextChanged += new System.EventHandler(this.OnNewAndConfrimTextChanged);
            // 
            // ConfirmPasswordBox
            // 
            resources.ApplyResources(this.ConfirmPasswordBox, "ConfirmPasswordBox");
            this.ConfirmPasswordBox.Name = "ConfirmPasswordBox";
            this.ConfirmPasswordBox.UseSystemPasswordChar = true;
            this.ConfirmPasswordBox.TextChanged += new System.EventHandler(this.OnNewAndConfrimTextChanged);
            // 
            // NewPasswordPanel
            // 
            resources.ApplyResources(this.NewPasswordPanel, "NewPasswordPanel");
            this.NewPasswordPanel.Controls.Add(this.NewPasswordLabel);
            this.NewPasswordPanel.Controls.Add(this.NewPasswordBox);
            this.NewPasswordPanel.Name = "NewPasswordPanel";
            // 
            // NewPasswordLabel
            // 
            resources.ApplyResources(this.NewPasswordLabel, "NewPasswordLabel");
            this.NewPasswordLabel.Name = "NewPasswordLabel";
            // 
            // NewPasswordBox
            // 
            resources.ApplyResources(this.NewPasswordBox, "NewPasswordBox");
            this.NewPasswordBox.Name = "NewPasswordBox";
            this.NewPasswordBox.UseSystemPasswordChar = true;
            this.NewPasswordBox.TextChanged += new System.EventHandler(this.OnNewAndConfrimTextChanged);
            // 
            // PaddingPanel
            // 
            resources.ApplyResources(this.PaddingPanel, "PaddingPanel");
            this.PaddingPanel.Name = "PaddingPanel";
            // 
            // WriteButton
            // 
            resources.ApplyResources(this.WriteButton, "WriteButton");
            this.WriteButton.ButtonProperties.TooltipInfo.ContentText = "Записать пароль в прибор";
            this.WriteButton.Name = "WriteButton";
            this.WriteButton.UseVisualStyleBackColor = false;
            this.WriteButton.Click += new System.EventHandler(this.OnWriteButtonClick);
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Controls.Add(this.WriteButton);
            resources.ApplyResources(this.ButtonPanel, "ButtonPanel");
            this.ButtonPanel.Name = "ButtonPanel";
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.ErrorProvider.ContainerControl = this;
            resources.ApplyResources(this.ErrorProvider, "ErrorProvider");
            // 
            // NewPasswordControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ButtonPanel);
            this.Controls.Add(this.ConfirmPasswordPanel);
            this.Controls.Add(this.NewPasswordPanel);
            this.Controls.Add(this.PaddingPanel);
            this.Name = "NewPasswordControl";
            this.ConfirmPasswordPanel.ResumeLayout(false);
            this.ConfirmPasswordPanel.PerformLayout();
            this.NewPasswordPanel.ResumeLayout(false);
            this.NewPasswordPanel.PerformLayout();
            this.ButtonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private Panel ConfirmPasswordPanel;
        private Label ConfirmPasswordLabel;
        private TextBox ConfirmPasswordBox;
        private Panel NewPasswordPanel;
        private Label NewPasswordLabel;
        private TextBox NewPasswordBox;
        private Panel PaddingPanel;
        private Nevron.UI.WinForm.Controls.NButton WriteButton;
        private Panel ButtonPanel;
        private ErrorProvider ErrorProvider;
    }
}
