using System;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Contract which interface of the manager screen should implement
    /// </summary>
    public interface IManagerScreensPresenter : IDisposable
    {
        /// <summary>
        /// Sets up the screen in the container; UpdateCommands refreshes that container's commands.
        /// </summary>
        void InitializeScreen(Control container);
        void UpdateCommands(Control container);
    }
}
