// Stand-in for Nevron UI task dialog: a plain dialog that returns the id of the button the user clicks.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Nevron.GraphicsCore;
using Nevron.UI;

namespace Nevron.UI
{
    /// <summary>A text with an optional image.</summary>
    public class NLabelElement
    {
        public string Text { get; set; }
        public Image Image { get; set; }
        public int ImageTextSpacing { get; set; }
        public NSize ImageSize { get; set; }
        public NPadding Margins { get; set; }
    }

    public class NPushButtonElement
    {
        public string Text { get; set; }
        public int Id { get; set; }
        public object Tag { get; set; }
    }
}

namespace Nevron.UI.WinForm.Controls
{
    public enum TaskDialogButtons { None = 0, OK = 1, Cancel = 2, Yes = 4, No = 8 }

    public enum TaskDialogDisplayPosition { ScreenCenter, OwnerCenter }

    public class NTaskDialog
    {
        public NTaskDialog()
        {
            Content = CreateContentInstance();
        }

        public string Title { get; set; }
        public NLabelElement Content { get; }
        public NLabelElement Footer { get; } = new NLabelElement();
        public int PreferredWidth { get; set; } = 380;
        public NPushButtonElement[] UserButtons { get; set; }
        public int DefaultButtonId { get; set; }
        public TaskDialogDisplayPosition DisplayPosition { get; set; }

        protected virtual NLabelElement CreateContentInstance() => new NLabelElement();

        /// <summary>Shows the dialog modally; returns the id of the clicked button, or 0 when it is closed otherwise.</summary>
        public int Show(IWin32Window owner)
        {
            var buttons = UserButtons ?? new[] { new NPushButtonElement { Text = "OK", Id = (int)TaskDialogButtons.OK } };
            int result = 0;
            using (var form = new Form())
            {
                form.Text = Title;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MinimizeBox = form.MaximizeBox = form.ShowInTaskbar = false;
                form.StartPosition = owner != null && DisplayPosition == TaskDialogDisplayPosition.OwnerCenter ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
                if (Content.Image != null)
                    layout.Controls.Add(new PictureBox { Image = Content.Image, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(32, 32), Margin = new Padding(0, 0, Content.ImageTextSpacing, 0) }, 0, 0);
                layout.Controls.Add(new Label { Text = Plain(Content.Text), AutoSize = true, MaximumSize = new Size(PreferredWidth, 0) }, 1, 0);
                if (!string.IsNullOrEmpty(Footer.Text))
                    layout.Controls.Add(new Label { Text = Plain(Footer.Text), AutoSize = true, MaximumSize = new Size(PreferredWidth, 0) }, 1, 1);
                var row = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
                for (int i = buttons.Length - 1; i >= 0; i--)
                {
                    var element = buttons[i];
                    var button = new Button { Text = element.Text, AutoSize = true };
                    button.Click += (s, e) => { result = element.Id; form.Close(); };
                    row.Controls.Add(button);
                    if (element.Id == DefaultButtonId || (DefaultButtonId == 0 && i == 0)) form.AcceptButton = button;
                }
                layout.Controls.Add(row, 1, 2);
                form.Controls.Add(layout);
                form.ShowDialog(owner);
            }
            return result;
        }

        private static string Plain(string text)
            => text == null ? null : Regex.Replace(Regex.Replace(text, "<br\\s*/?>", Environment.NewLine), "<[^>]*>", string.Empty);
    }
}
