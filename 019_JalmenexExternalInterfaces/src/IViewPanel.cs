using System.Collections.Generic;
using Nevron.Diagram.WinForm;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Gives access to the open drawing views.
    /// </summary>
    public interface IViewPanel
    {
        /// <summary>
        /// Returns the view that has the focus.
        /// </summary>
        NDrawingView GetFocusedView();
        IEnumerable<NDrawingView> GetAllViews();
        NDrawingView GetMainView();
    }
}
