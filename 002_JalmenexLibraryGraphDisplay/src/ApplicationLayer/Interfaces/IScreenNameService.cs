/*
 * Looks up a screen's name from its Guid id.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IScreenNameService
    {
        string GetScreenNameById(Guid screenId);
    }
}
