/*
 * Translates between a screen's full name and its id using the visualization root's screen nodes
 * and name lookup. Failures in either direction surface as `InvalidOperationException`.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree
{
    internal class ScreensFullNameToIdMapService : IScreensFullNameToIdMapService
    {
        private readonly IVisualizationRoot _visualizationRoot;
        public ScreensFullNameToIdMapService(IVisualizationRoot visualizationRoot)
        {
            _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
        }

        public Guid GetScreenCurrentSessionIdByName(string name)
        {
            // The first node whose `FullName` equals the name exactly (case-sensitive) wins. If
            // there is no match, the exception uses the formatted not-found resource message.
            return _visualizationRoot.ScreenNodes.FirstOrDefault(n => n.FullName == name)?.Id ??
                   throw new InvalidOperationException(string.Format(Resources.ErrorScreenWithNameNotFound, name));
        }

        public string GetScreenNameById(Guid screenId)
        {
            // A null name or any exception from the root is rethrown as
            // `InvalidOperationException`. The original message and exception are kept, so callers
            // only need to catch that one type.
            try
            {
                return _visualizationRoot.GetScreenNameById(screenId) ?? throw new InvalidOperationException();
            }
            catch (Exception e)
            {
                throw new InvalidOperationException(e.Message, e);
            }
        }
    }
}
