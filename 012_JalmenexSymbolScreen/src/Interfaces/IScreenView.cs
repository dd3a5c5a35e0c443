/*
 * Lets the presenter read and set the view's backlight, brightness and contrast without knowing
 * the concrete control.
 */
using System.Windows.Forms;
using Jalmenex.SymbolScreen.Enums;

namespace Jalmenex.SymbolScreen.Interfaces
{
    interface IScreenView
    {
        Control TopControl { get; }
        BackLight BackLight { get; set; }
        int Brightness { get; set; }
        int Contrast { get; set; }
    }
}
