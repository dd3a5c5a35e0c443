/*
 * Gives access to the Nevron library browser control.
 */
using Nevron.Diagram.WinForm;

namespace Jalmenex.ExternalInterfaces
{
    public interface ILibraryBrowser
    {
        NLibraryBrowser LibraryBrowser { get; }
    }
}
