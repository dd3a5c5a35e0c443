/*
 * Base for screen presenters: stores the host contract given at construction and exposes it
 * read-only as Host.
 */
using Nevron.Diagram;
using Jalmenex.ExternalInterfaces;
using Nevron.Diagram.WinForm;

namespace Jalmenex.Visualization.Presenters
{
    public abstract class BaseScreensPresenter
    {
        protected IHostContract _host;

        public IHostContract Host
        {
            get
            {
                return _host;
            }
        }

        /// <summary>
        /// Leaves _host null unless a subclass assigns it.
        /// </summary>
        protected BaseScreensPresenter(){}

        protected BaseScreensPresenter(IHostContract host)
        {
            _host = host;
        }

    }
}
