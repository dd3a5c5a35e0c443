/*
 * Tracks which attached PanelCommands was entered last and colours its title gradient to look
 * selected, reverting the previously focused panel's title. One instance is shared by all panels
 * it should coordinate. Focus on a title, and clicks on toolbar commands, are passed back to the
 * drawing view.
 */
using Nevron.Diagram.WinForm;
using Nevron.UI.WinForm.Controls;
using Nevron.UI;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class PanelFocusedBehavior
    {
        private PanelCommands focused;
        public void Attach(PanelCommands panel, NDrawingView view, bool defaultFocused = false)
        {
            NPalette palette = panel.PanelTitle.Palette;
            panel.PanelTitle.GotFocus += delegate
            {
                view.Focus();
            };
            // Only commands on the toolbar at Attach time get this handler.
            foreach (NCommand command in panel.Toolbar.Commands)
            {
                command.Click += delegate
                {
                    view.Focus();
                };
            }
            panel.Enter += delegate
            {
                // Entering the panel that is already focused changes nothing.
                if (focused == panel)
                {
                    return;
                }
                Repaint(panel, palette, focused: true);
                if (focused != null)
                {
                    Repaint(focused, palette, focused: false);
                }
                focused = panel;
            };
            // With defaultFocused the panel is marked and painted as focused straight away,
            // without waiting for Enter.
            if (!defaultFocused)
            {
                return;
            }
            focused = panel;
            Repaint(panel, palette, focused: true);
        }
        private static void Repaint(PanelCommands panel, NPalette palette, bool focused)
        {
            // Only the title's second gradient colour changes: SelectedBorder when focused,
            // ControlDark otherwise.
            panel.PanelTitle.FillInfo.Gradient2 = (focused ? palette.SelectedBorder : palette.ControlDark);
        }
        public PanelCommands GetFocused()
        {
            return focused;
        }
    }
}
