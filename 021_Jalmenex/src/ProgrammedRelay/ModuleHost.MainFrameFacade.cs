using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Nevron.Diagram.WinForm;
using Nevron.UI.WinForm.Docking;

namespace Jalmenex.ProgrammedRelay
{
  /// <summary>
  /// Главное окно для модулей: панели у краев формы и вкладки документов (менеджер стыковки формы),
  /// библиотека элементов и свойства выбранного элемента.
  /// </summary>
  internal sealed partial class ModuleHost : IMainFrameFacade, ILibraryController
  {
    private readonly PropertyGrid propertyGrid = new PropertyGrid { Dock = DockStyle.Fill };

    /// <summary>
    /// Менеджер стыковки главной формы.
    /// </summary>
    internal NDockManager DockManager { get; set; }

    public NLibraryBrowser LibraryBrowser { get; } = new NLibraryBrowser { Dock = DockStyle.Fill };

    /// <summary>
    /// Панели библиотеки элементов и свойств у правого края.
    /// </summary>
    private void AddLibraryAndPropertyPanels()
    {
      NDockingPanel properties = new NDockingPanel { Text = "Свойства" };
      SetContent(properties, propertyGrid);
      AddDockPanel(properties, DockStyle.Right);
      NDockingPanel library = new NDockingPanel { Text = "Библиотека" };
      SetContent(library, LibraryBrowser);
      AddDockPanel(library, DockStyle.Right);
    }

    public void AddDockPanel(INDockingPanel panel, DockStyle dockStyle)
    {
      DockManager.AddDockingPanel((NDockingPanel)panel, dockStyle);
    }

    public void SetContent(NDockingPanel panel, Control control)
    {
      panel.Controls.Clear();
      control.Dock = DockStyle.Fill;
      panel.Controls.Add(control);
    }

    public void ShowDockPanel(INDockingPanel panel, DockStyle style = DockStyle.Bottom)
    {
      AddDockPanel(panel, style);
    }

    /// <summary>
    /// Скрытых у края панелей менеджер не знает: панель показывается пристыкованной.
    /// </summary>
    public void ShowDockPanelAsAutoHide(INDockingPanel panel, DockStyle style = DockStyle.Bottom)
    {
      AddDockPanel(panel, style);
    }

    public void HideDockPanel(INDockingPanel panel)
    {
      ((Control)panel).Hide();
    }

    public void UnregisterDockPanel(INDockingPanel panel)
    {
      Control control = (Control)panel;
      control.Hide();
      control.Parent?.Controls.Remove(control);
    }

    /// <summary>
    /// Панели остаются у своих краев: другой раскладки нет.
    /// </summary>
    public void ResetDockLayout()
    {
    }

    public void ClearControlCollectionDockingPanel(NDockingPanel dockingPanel)
    {
      dockingPanel.Controls.Clear();
    }
  }
}
