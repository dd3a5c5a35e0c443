/*
 * Base for presenters that pair a view of type T with the host contract. The host is kept in a
 * protected field for subclasses and exposed read-only through Host.
 */
namespace Jalmenex.Visualization.Presenters
{
  using System.Diagnostics.CodeAnalysis;
  using Nevron.Diagram;
  using MVP;
  using Jalmenex.ExternalInterfaces;

  public abstract class BaseScreensPresenter<T> : BasePresenter<T> where T : class
  {
    #region Свойства

    protected IHostContract host = null;
    public IHostContract Host
    {
      get
      {
        return this.host;
      }
    }

    #endregion

    public BaseScreensPresenter(T view, IHostContract host)
      : base(view)
    {
      this.host = host;
    }
  }
}
