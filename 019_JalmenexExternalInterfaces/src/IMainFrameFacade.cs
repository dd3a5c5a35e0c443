/*
 * Façade over the main window's Nevron docking: adding, showing, auto-hiding, hiding and
 * unregistering dock panels, setting panel content, clearing panel controls and resetting the
 * layout.
 */
using System.Windows.Forms;
using Nevron.UI.WinForm.Docking;

namespace Jalmenex.ExternalInterfaces;
public interface IMainFrameFacade
{
    void AddDockPanel(INDockingPanel panel, DockStyle dockStyle);

    void SetContent(NDockingPanel panel, Control control);

    /// <summary>
    /// Both show methods dock at the bottom when the caller passes no style.
    /// </summary>
    void ShowDockPanel(INDockingPanel panel, DockStyle style = DockStyle.Bottom);

    void ShowDockPanelAsAutoHide(INDockingPanel panel, DockStyle style = DockStyle.Bottom);

    void HideDockPanel(INDockingPanel panel);

    void UnregisterDockPanel(INDockingPanel panel);

    void ResetDockLayout();

    void ClearControlCollectionDockingPanel(NDockingPanel dockingPanel);
}
