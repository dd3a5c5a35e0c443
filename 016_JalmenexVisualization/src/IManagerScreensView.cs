/*
 * Contract for a view that exposes the Nevron tree control used to manage screens.
 */
namespace Jalmenex.Visualization
{
  using Nevron.Diagram;
  using Nevron.Licensing;
  using Nevron.UI.WinForm.Controls;

  public interface IManagerScreensView
  {
    #region Свойства

    NTreeViewEx TreeScreenManager { get; }

    #endregion
  }
}
