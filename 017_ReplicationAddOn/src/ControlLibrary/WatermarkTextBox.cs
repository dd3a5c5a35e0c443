using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jalmenex.ControlLibrary
{
    /// <summary>
    /// A text box that shows its Watermark in grey while it is empty.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
        private readonly Label _watermark = new Label { Dock = DockStyle.Fill, ForeColor = SystemColors.GrayText };

        public WatermarkTextBox()
        {
            Controls.Add(_watermark);
            _watermark.Click += (_, _) => Focus();
        }

        public string Watermark
        {
            get => _watermark.Text;
            set => _watermark.Text = value;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _watermark.Visible = TextLength == 0;
        }
    }
}
