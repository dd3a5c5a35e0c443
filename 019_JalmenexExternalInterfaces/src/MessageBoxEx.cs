/*
 * Shows message boxes through a Nevron task dialog in place of the WinForms MessageBox. Each
 * public overload forwards to the seven-argument Show. That method builds the dialog, takes its
 * buttons from a static table keyed by TaskDialogButtons, shows the dialog and maps the returned
 * button id back to a DialogResult. InitializeButtons builds the table once, when the static field
 * is initialised, so every dialog reuses the same button elements.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Nevron.GraphicsCore;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces.Properties;
namespace Jalmenex.ExternalInterfaces
{
    public sealed class MessageBoxEx
    {
        /// <summary>
        /// The private constructor means the class is used only through its static members.
        /// </summary>
        private MessageBoxEx()
        { }
        /// <summary>
        /// The table's keys are also the button ids, which lets Show turn the id returned by the
        /// dialog back into an enum value.
        /// </summary>
        private static Dictionary<TaskDialogButtons, NPushButtonElement> buttons = InitializeButtons();
        internal static Dictionary<TaskDialogButtons, NPushButtonElement> Buttons
        {
            get { return buttons; }
        }
        public static DialogResult Show(IWin32Window owner, string content, string title, MessageBoxButtons buttons, Image image)
        {
            return Show(owner, content, title, null, buttons, image, default(TaskDialogButtons));
        }
        public static DialogResult Show(string content, string title, string footer, MessageBoxButtons buttons, Image image)
        {
            return Show(null, content, title, footer, buttons, image, default(TaskDialogButtons));
        }
        public static DialogResult Show(string content, string title, MessageBoxButtons buttons, Image image)
        {
            return Show(null, content, title, null, buttons, image, default(TaskDialogButtons));
        }
        public static DialogResult Show(string content, string title, MessageBoxButtons buttons, Image image, IWin32Window owner)
        {
            return Show(owner, content, title, null, buttons, image, default(TaskDialogButtons));
        }
        /// <summary>
        /// Shows the innermost exception's message (or the given one) with the full exception text
        /// in the footer.
        /// </summary>
        public static DialogResult ShowBaseErrorWithDetails(Exception exception, string title = null, string message = null, IWin32Window owner = null)
        {
            // GetBaseException follows InnerException down to the innermost exception, or returns
            // the exception itself when it has none. ToString adds the type and stack trace, and
            // that text goes into the footer.
            var baseException = exception.GetBaseException();
            return Show(owner, message ?? baseException.Message, title, baseException.ToString(), MessageBoxButtons.OK, JalmenexSystemImages.Error, default(TaskDialogButtons));
        }

        public static DialogResult Show(IWin32Window owner, string content, string title, string footer, MessageBoxButtons buttons, Image image, TaskDialogButtons defaultButton)
        {
            NTaskDialog dialog = new NTaskDialog();
            // With no owner the dialog is centred on the screen, otherwise on the owner window.
            dialog.DisplayPosition = owner == null ? TaskDialogDisplayPosition.ScreenCenter : TaskDialogDisplayPosition.OwnerCenter;
            dialog.Title = title;
            // A null or empty footer leaves the dialog's footer as it is.
            if (!String.IsNullOrEmpty(footer))
            {
                dialog.Footer.Text = footer;
            }
            dialog.PreferredWidth = 380;
            // Content must not be null because Replace is called on it. Each Environment.NewLine
            // is swapped for the resource's line-break string.
            dialog.Content.Text = content.Replace(Environment.NewLine, Resources.NewLine);
            dialog.Content.Image = image;
            dialog.Content.ImageTextSpacing = 8;
            dialog.Content.ImageSize = new NSize(32, 32);
            // Any MessageBoxButtons value not listed here, such as RetryCancel, sets no user
            // buttons.
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    dialog.UserButtons = new[] { MessageBoxEx.buttons[TaskDialogButtons.OK] };
                    break;
                case MessageBoxButtons.YesNo:
                    dialog.UserButtons = new[] { MessageBoxEx.buttons[TaskDialogButtons.Yes], MessageBoxEx.buttons[TaskDialogButtons.No] };
                    break;
                case MessageBoxButtons.YesNoCancel:
                    dialog.UserButtons = new[] { MessageBoxEx.buttons[TaskDialogButtons.Yes], MessageBoxEx.buttons[TaskDialogButtons.No], MessageBoxEx.buttons[TaskDialogButtons.Cancel] };
                    break;
                case MessageBoxButtons.OKCancel:
                    dialog.UserButtons = new[] { MessageBoxEx.buttons[TaskDialogButtons.OK], MessageBoxEx.buttons[TaskDialogButtons.Cancel] };
                    break;
            }
            // The enum's zero value means no choice was made, so the dialog keeps its own default
            // button.
            if (defaultButton != default(TaskDialogButtons))
            {
                dialog.DefaultButtonId = (int)defaultButton;
            }
            // Show returns an int button id, which is converted to the enum. Any id other than the
            // four buttons gives DialogResult.None.
            switch ((TaskDialogButtons)Enum.ToObject(typeof(TaskDialogButtons), dialog.Show(owner)))
            {
                case TaskDialogButtons.Yes: return DialogResult.Yes;
                case TaskDialogButtons.No: return DialogResult.No;
                case TaskDialogButtons.Cancel: return DialogResult.Cancel;
                case TaskDialogButtons.OK: return DialogResult.OK;
                default: return DialogResult.None;
            }
        }

        /// <summary>
        /// Builds four buttons. Each Id is its TaskDialogButtons value cast to int, and this is
        /// what the dialog reports when the button is pressed. Tag holds the matching DialogResult.
        /// OK uses a literal label, while Yes, No and Cancel take their labels from Resources.
        /// </summary>
        private static Dictionary<TaskDialogButtons, NPushButtonElement> InitializeButtons()
        {
            var result = new Dictionary<TaskDialogButtons, NPushButtonElement>();
            NPushButtonElement button = new NPushButtonElement();
            button.Text = "OK";
            button.Id = (int)TaskDialogButtons.OK;
            button.Tag = DialogResult.OK;
            result[TaskDialogButtons.OK] = button;
            button = new NPushButtonElement();
            button.Text = Resources.Yes;
            button.Id = (int)TaskDialogButtons.Yes;
            button.Tag = DialogResult.Yes;
            result[TaskDialogButtons.Yes] = button;
            button = new NPushButtonElement();
            button.Text = Resources.No;
            button.Id = (int)TaskDialogButtons.No;
            button.Tag = DialogResult.No;
            result[TaskDialogButtons.No] = button;
            button = new NPushButtonElement();
            button.Text = Resources.Cancel;
            button.Id = (int)TaskDialogButtons.Cancel;
            button.Tag = DialogResult.Cancel;
            result[TaskDialogButtons.Cancel] = button;
            return result;
        }
    }
}
