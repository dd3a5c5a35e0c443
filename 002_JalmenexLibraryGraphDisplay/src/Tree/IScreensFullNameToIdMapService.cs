using System;

namespace Jalmenex.LibraryGraphDisplay.Tree
{
    /// <summary>
    /// Maps screens' full names to their ids in the current session and back.
    /// </summary>
    internal interface IScreensFullNameToIdMapService
    {
        Guid GetScreenCurrentSessionIdByName(string name);

        string GetScreenNameById(Guid screenId);
    }
}
