/*
 * Maps screen full names to screen objects so that saved data can be linked back to live screens
 * while it is loaded. The project's screens are indexed when the mapper is built, and screens
 * rebuilt from saved data are added later through AddScreenFromDeserialization. Lookups try the
 * deserialized screens first and fall back to the project screens. Unknown names raise
 * InvalidOperationException instead of KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Persistency;

public class ScreenNamesMapper
{
    private readonly Dictionary<string, IGraphicScreen> _currentProjectScreens;
    private readonly Dictionary<string, IGraphicScreen> _currentPersistenceScreens = new();

    public ScreenNamesMapper(IEnumerable<IGraphicScreen> currentProjectScreens)
    {
        // ToDictionary throws ArgumentException if two project screens share a FullName.
        _currentProjectScreens = currentProjectScreens.ToDictionary(s => s.FullName, s => s);
    }
    
    public void AddScreenFromDeserialization(string fullName, IGraphicScreen screen)
    {
        // Uses the indexer rather than Add, so adding a name a second time replaces the earlier
        // screen instead of throwing.
        _currentPersistenceScreens[fullName] = screen;
    }

    public bool HasScreenWithFullName(string fullName)
    {
        return _currentPersistenceScreens.ContainsKey(fullName) || _currentProjectScreens.ContainsKey(fullName);
    }

    public IUserGraphicScreen GetUserScreenByFullName(string fullName)
    {
        try
        {
            var screen = _currentPersistenceScreens.TryGetValue(fullName, out var persistenceScreen)
                ? persistenceScreen
                : _currentProjectScreens[fullName];
            // A screen that exists but is not an IUserGraphicScreen throws here. That exception is
            // outside the KeyNotFoundException catch, so it propagates without the not-found
            // message.
            return screen as IUserGraphicScreen ?? throw new InvalidOperationException();
        }
        catch (KeyNotFoundException e)
        {
            throw new InvalidOperationException(string.Format(Resources.ErrorScreenWithNameNotFound, fullName), e);
        }
    }

    public IGraphicScreen GetScreenByFullName(string fullName)
    {
        try
        {
            return _currentPersistenceScreens.TryGetValue(fullName, out var persistenceScreen)
                ? persistenceScreen
                : _currentProjectScreens[fullName];
        }
        catch (KeyNotFoundException e)
        {
            throw new InvalidOperationException(string.Format(Resources.ErrorScreenWithNameNotFound, fullName), e);
        }
    }
}
