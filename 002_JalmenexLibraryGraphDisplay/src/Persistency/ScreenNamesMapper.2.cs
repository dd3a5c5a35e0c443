using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    /// <summary>
    /// Resolves screen full names while a project is loaded. It checks screens registered during
    /// deserialization first, then the screens already in the project, so a screen loaded under a
    /// name hides a project screen with the same name.
    /// </summary>
    public class ScreenNamesMapper
    {
        private readonly Dictionary<string, IGraphicScreen> _currentProjectScreens;

        private readonly Dictionary<string, IGraphicScreen> _currentPersistenceScreens = new Dictionary<string, IGraphicScreen>();

        public ScreenNamesMapper(IEnumerable<IGraphicScreen> currentProjectScreens)
        {
            // ToDictionary throws ArgumentException when two project screens share a FullName.
            _currentProjectScreens = currentProjectScreens.ToDictionary(s => s.FullName, s => s);
        }

        public void AddScreenFromDeserialization(string fullName, IGraphicScreen screen)
        {
            // The indexer overwrites, so the last screen registered under a name wins.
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
                // A missing name throws InvalidOperationException with a formatted message that
                // wraps the KeyNotFoundException. A screen found under the name that is not an
                // IUserGraphicScreen throws InvalidOperationException with no message.
                return (_currentPersistenceScreens.TryGetValue(fullName, out IGraphicScreen pScreen) ? pScreen : _currentProjectScreens[fullName]) as
                    IUserGraphicScreen ?? throw new InvalidOperationException();
            }
            catch (KeyNotFoundException e)
            {
                throw new InvalidOperationException(
                    string.Format(Resources.ErrorScreenWithNameNotFound, fullName), e);
            }
        }

        /// <summary>
        /// The lookup order and the error are the same as in GetUserScreenByFullName, but the
        /// screen is not cast.
        /// </summary>
        public IGraphicScreen GetScreenByFullName(string fullName)
        {
            try
            {
                return _currentPersistenceScreens.TryGetValue(fullName, out IGraphicScreen pScreen) ? pScreen : _currentProjectScreens[fullName];
            }
            catch (KeyNotFoundException e)
            {
                throw new InvalidOperationException(
                    string.Format(Resources.ErrorScreenWithNameNotFound, fullName), e);
            }
        }
    }

}
