/*
 * Exposes a Nevron diagram library browser control through a read-only property.
 */
using Nevron.Diagram.WinForm;

namespace Jalmenex.ExternalInterfaces;
public interface ILibraryController
{
    NLibraryBrowser LibraryBrowser { get; }

}
