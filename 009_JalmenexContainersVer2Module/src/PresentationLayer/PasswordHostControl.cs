/*
 * Hosts one swappable password view inside a WinForms user control and starts the presenter's
 * device password check when the control first loads. Through SetControl the presenter replaces
 * whatever child is shown, and through ShowErrorMessage it shows an exclamation message box.
 */
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using System;
using System.ComponentModel;
using System.Threading;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    public class PasswordHostControl : UserControl, IPasswordHostControl
    {
        private readonly PasswordPresenter _passwordPresenter;
        private IContainer components;

        public PasswordHostControl(PasswordPresenter passwordPresenter)
        {
            InitializeComponent();

            _passwordPresenter = passwordPresenter ?? throw new ArgumentNullException(nameof(passwordPresenter));

            Load += OnLoad;
        }

        public void SetControl(IPasswordControl control)
        {
            // Earlier children are disposed, not only detached, before the collection is cleared
            // and the new view is added.
            foreach (Control oldControl in Controls)
            {
                oldControl.Dispose();
            }

            Controls.Clear();
            Controls.Add(control as Control);
        }

        public void ShowErrorMessage(string message, string caption)
        {
            // Returns quietly once disposed, so a late call does not open a box owned by a dead
            // control.
            if (IsDisposed)
            {
                return;
            }

            Jalmenex.ExternalInterfaces.MessageBoxEx.Show(this, message, caption, MessageBoxButtons.OK, ExternalInterfaces.JalmenexSystemImages.Exclamation);
        }

        /// <summary>
        /// This async void handler runs the check with no cancellation; nothing awaits it, so an
        /// exception from it is raised on the UI context.
        /// </summary>
        private async void OnLoad(object sender, EventArgs e) => await _passwordPresenter.CheckDevicePassword(CancellationToken.None);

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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
