/*
 * Exposes a settable Guid that identifies a screen.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    public interface IScreenInfo
    {
        Guid ScreenID { get; set; }

    }
}
