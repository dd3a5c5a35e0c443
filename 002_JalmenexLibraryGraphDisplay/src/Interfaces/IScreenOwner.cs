/*
 * Exposes a read-only view object, hidden from property grids by Browsable(false).
 */
using System.ComponentModel;
using Jalmenex.General.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    public interface IScreenOwner
    {        
        [Browsable(false)]
        IVisualizationItemView View { get; }
    }
}
