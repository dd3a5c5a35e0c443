/*
 * Panel holding document views: returns the focused view, the main view, or all of them.
 */
using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ExternalInterfaces
{
    public interface IViewPanel
    {
        IDocumentContainer GetFocusedView();
        IEnumerable<IDocumentContainer> GetAllViews();
        IDocumentContainer GetMainView();
    }
}
