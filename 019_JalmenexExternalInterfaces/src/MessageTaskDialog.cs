/*
 * The content label is created with an NPadding of 0,0,10,0 as its margins.
 */
using Nevron.UI;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces;
public class MessageTaskDialog : NTaskDialog
{
    protected override NLabelElement CreateContentInstance()
    {
        var ret = new NLabelElement
        {
            Margins = new NPadding(0,0,10,0)
        };

        return ret;
    }
}
