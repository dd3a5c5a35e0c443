/*
 * Wraps clipboard access by format key: storing one or several formats at once, checking presence,
 * and reading data.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

public interface IClipboardTool
{
    void SetData(string key, object data);
    void SetData(IReadOnlyDictionary<string, object> dataByFormat);
    bool ContainsData(string key);
    object? GetData(string key);
}
