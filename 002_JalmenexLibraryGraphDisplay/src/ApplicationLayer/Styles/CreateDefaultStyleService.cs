/*
 * Creates a default visualization style whose name does not clash with any of the given names. The
 * new style is added to the repository and the host is notified with false. GetFreeName keeps the
 * resource default name if it is free. Otherwise it appends a dash and the first counter value
 * starting at 1 that is not taken.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Styles
{
    internal sealed class CreateDefaultStyleService : ICreateDefaultStyleService
    {
        private readonly IStyleRepository _styleRepository;
        private readonly IStyleProvider _styleProvider;
        private readonly IHostProject _host;

        public CreateDefaultStyleService(
            IStyleRepository styleRepository, IStyleProvider styleProvider, IHostProject host)
        {
            _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
            _styleProvider = styleProvider ?? throw new ArgumentNullException(nameof(styleProvider));
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public VisualizationStyle CreateDefaultStyle(IEnumerable<string> takenNames)
        {
            if (takenNames == null) throw new ArgumentNullException(nameof(takenNames));

            // The name is resolved before the style is built, so the style is created with its
            // final, unclashing name.
            var style = VisualizationStyle.AsDefault(_styleProvider, GetFreeName(takenNames));
            _styleRepository.AddStyle(style);
            _host.NotifyOnVisualizationChanges(false);
            return style;
        }

        /// <summary>
        /// Example with a default name D: if the taken names are D and D-1, the result is D-2. If D
        /// is not taken, D itself is returned.
        /// </summary>
        private static string GetFreeName(IEnumerable<string> takenNames)
        {
            var defaultName = Resources.Style;
            // The names are copied into an array once, so the sequence is enumerated a single time
            // rather than once per candidate. Contains then uses default string equality, which is
            // case-sensitive.
            var takenNameArray = takenNames.ToArray();
            if (!takenNameArray.Contains(defaultName)) return defaultName;

            var index = 1;
            // The loop ends because the taken names are a finite array, so some counter value is
            // eventually missing from it.
            while (true)
            {
                var nameCandidate = $"{defaultName}-{index}";
                if (!takenNameArray.Contains(nameCandidate)) return nameCandidate;
                index++;
            }
        }
    }
}
