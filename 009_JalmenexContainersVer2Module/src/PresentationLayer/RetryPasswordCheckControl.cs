/*
 * Shows a retry button that re-runs the presenter's device password check and is disabled while a
 * check is in flight. CanWritePassword exposes the button's enabled state; writes after disposal
 * are ignored.
 */
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

using Jalmenex.ContainersVer2Module.ApplicationLayer;
using System;
using System.ComponentModel;
using System.Threading;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    public class RetryPasswordCheckControl : UserControl, IPasswordControl
    {
        private readonly PasswordPresenter _presenter;
        private IContainer components;
        private NButton RetryButton;
        private Label RetryLabel;

        public RetryPasswordCheckControl(PasswordPresenter presenter)
        {
            InitializeComponent();
            _presenter = presenter;
        }

        private async void OnRetryButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Disabling before the await stops a second click from starting an overlapping
                // check.
                RetryButton.Enabled = false;
                await _presenter.CheckDevicePassword(CancellationToken.None);
            }
            finally
            {
                // The await may end after this control was disposed, for example after SetControl
                // has swapped it out, so the button is re-enabled only while the control is still
                // alive.
                if (!IsDisposed)
                    RetryButton.Enabled = true;
            }
        }

        public bool CanWritePassword { get => RetryButton.Enabled; set { if (IsDisposed) return; RetryButton.Enabled = value; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RetryPasswordCheckControl));
            this.RetryButton = new Nevron.UI.WinForm.Controls.NButton();
            this.RetryLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // RetryButton
            // 
            resources.ApplyResources(RetryButton, "RetryButton");
            RetryButton.Name = "RetryButton";
            RetryButton.UseVisualStyleBackColor = false;
            RetryButton.Click += OnRetryButtonClick;
            // 
            // RetryLabel
            // 
            resources.ApplyResources(RetryLabel, "RetryLabel");
            RetryLabel.Name = "RetryLabel";
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(RetryLabel);
            this.Controls.Add(RetryButton);
            this.Name = "RetryPasswordCheckControl";
            this.ResumeLayout(false);
        }
    }
}
