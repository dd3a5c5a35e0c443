/*
 * Stores visualization styles keyed by modification label. It supports adding, inserting after a
 * given label, removing, loading one or all, and replacing one version with another.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Styles
{
    public interface IStyleRepository
    {
        void AddStyle(VisualizationStyle style);

        void AddStyleAfter(VisualizationStyle style, Guid afterModificationLabel);

        void RemoveStyle(Guid modificationLabel);

        VisualizationStyle LoadByLabel(Guid modificationLabel);

        void ReplaceVersion(
            Guid oldModificationLabel,
            VisualizationStyle newVersion);

        IEnumerable<VisualizationStyle> LoadAll();

        /// <summary>
        /// Returns the user styles, as distinct from every style returned by LoadAll.
        /// </summary>
        IEnumerable<VisualizationStyle> LoadUserStyles();
    }
}
