/*
 * Shows a message with the given buttons and image and returns a DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
    public interface IShowingMessage
    {
        DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image);
    }
}
