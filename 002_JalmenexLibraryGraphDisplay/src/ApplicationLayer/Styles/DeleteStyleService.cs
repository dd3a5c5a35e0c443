/*
 * Deletes a visualization style after the user confirms. The user groups on the visualization root
 * that reference the style are found first and their titles are listed in a Yes/No question. Only
 * on Yes are those groups reset to Guid.Empty, the style removed from the repository and the host
 * notified. If the user declines, nothing is changed and false is returned.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Styles
{
    internal sealed class DeleteStyleService : IDeleteStyleService
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IStyleRepository _styleRepository;
        private readonly IHostProject _host;

        public DeleteStyleService(
            IDialogMessageService dialogMessageService, IStyleRepository styleRepository, IHostProject host)
        {
            _dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));
            _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public bool DeleteStyle(Guid styleId, IVisualizationRoot visualizationRoot)
        {
            if (visualizationRoot == null) throw new ArgumentNullException(nameof(visualizationRoot));

            // The matching groups are materialized, because the list is counted, read for titles
            // and walked again to reset each group. Only UserGroupNode entries are considered, and
            // other screen group types are skipped.
            var usedGroups = visualizationRoot.ScreenGroups.OfType<UserGroupNode>().Where(group => group.StyleId == styleId).ToList();
            // Declining returns before any group or the repository is touched.
            if (!ShowConfirmation(usedGroups)) return false;

            foreach (var group in usedGroups)
            {
                // Each group still pointing at the deleted id is detached by setting its StyleId
                // to Guid.Empty.
                group.StyleId = Guid.Empty;
            }

            _styleRepository.RemoveStyle(styleId);
            _host.NotifyOnVisualizationChanges(false);
            return true;
        }

        private bool ShowConfirmation(IReadOnlyCollection<UserGroupNode> usedGroups)
        {
            // With no usages the plain confirmation text is shown. Otherwise the group titles,
            // joined with ", ", are inserted into the usage-aware text.
            var question = usedGroups.Count == 0
                               ? Resources.VisualizationStyleDeleteConfirmation
                               : string.Format(Resources.VisualizationStyleDeleteConfirmationWithUsages,
                                               string.Join(", ", usedGroups.Select(group => group.Title)));
            return _dialogMessageService.Show(question, Resources.JalmenexLogicTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }
}
