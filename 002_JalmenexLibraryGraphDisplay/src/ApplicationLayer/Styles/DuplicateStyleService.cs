/*
 * Creates a copy of a stored style under the first free name of the form "Name-N". The copy is
 * placed in the repository after the nearest earlier copy, and the host is then notified of the
 * visualization change.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Styles;

internal sealed class DuplicateStyleService : IDuplicateStyleService
{
    private readonly IStyleRepository _styleRepository;
    private readonly IHostProject _host;

    public DuplicateStyleService(IStyleRepository styleRepository, IHostProject host)
    {
        _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
        _host = host ?? throw new ArgumentNullException(nameof(host));
    }

    public VisualizationStyle DuplicateStyle(Guid styleId, IEnumerable<string> takenNames)
    {
        if (takenNames is null)
        {
            throw new ArgumentNullException(nameof(takenNames));
        }

        VisualizationStyle sourceStyle = _styleRepository.LoadByLabel(styleId);
        // Free names are checked against the caller's takenNames, not against the repository.
        int duplicateIndex = GetFreeIndex(sourceStyle.Parameters.Name, takenNames);
        VisualizationStyle duplicatedStyle = sourceStyle.CloneWithNewName(
            $"{sourceStyle.Parameters.Name}-{duplicateIndex}");

        _styleRepository.AddStyleAfter(
            duplicatedStyle,
            GetInsertionAnchor(sourceStyle.Parameters.Name, duplicateIndex, styleId));
        _host.NotifyOnVisualizationChanges(false);

        return duplicatedStyle;
    }

    /// <summary>
    /// Returns the lowest index from 1 up whose "source-index" name is not taken. Example: source
    /// "Dark" with "Dark-1" and "Dark-3" taken gives 2. The loop ends because the set of taken
    /// names is finite.
    /// </summary>
    private static int GetFreeIndex(string sourceName, IEnumerable<string> takenNames)
    {
        string[] occupiedNames = takenNames.ToArray();
        for (int index = 1; ; index++)
        {
            if (!occupiedNames.Contains($"{sourceName}-{index}"))
            {
                return index;
            }
        }
    }

    /// <summary>
    /// The first copy goes right after the source style. Copy N goes after the repository style
    /// named "source-(N-1)", or after the source when no such style exists. Example: "Dark-2" lands
    /// after "Dark-1".
    /// </summary>
    private Guid GetInsertionAnchor(string sourceName, int duplicateIndex, Guid originalModificationLabel)
    {
        if (duplicateIndex <= 1)
        {
            return originalModificationLabel;
        }

        string previousDuplicateName = $"{sourceName}-{duplicateIndex - 1}";
        VisualizationStyle? previousDuplicate = _styleRepository.LoadAll()
            .FirstOrDefault(item => item.Parameters.Name == previousDuplicateName);
        return previousDuplicate?.ModificationLabel ?? originalModificationLabel;
    }
}
