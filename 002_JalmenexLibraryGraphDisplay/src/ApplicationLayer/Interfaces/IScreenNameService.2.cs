/*
 * Contract that resolves a screen's name from its Guid identifier.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface IScreenNameService
    {
        string GetScreenNameById(Guid screenId);
    }
}
