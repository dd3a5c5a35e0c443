/*
 * Applies one edit to a visualization style: the style is loaded by the modification label the
 * caller expects, changed by a delegate, stored in place of that version, and then announced
 * through the messenger. Both public methods check their argument and pass a lambda to the shared
 * Change routine. Load, modify, replace and notify therefore run in the same order for every kind
 * of edit. The label returned to the caller is read from the style after the edit.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Messages;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Styles
{
    internal sealed class ChangeVisualizationStyleService : IChangeVisualizationStyleService
    {
        private readonly IStyleRepository _styleRepository;
        private readonly IMessenger _messenger;

        public ChangeVisualizationStyleService(IStyleRepository styleRepository, IMessenger messenger)
        {
            _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        public Guid ChangeStyleParameters(Guid expectedModificationLabel, StyleParameters parameters)
        {
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            return Change(
                expectedModificationLabel, style => style.UpdateStyleParameters(parameters));
        }

        public Guid ChangeControlStyle(Guid expectedModificationLabel, ControlStyle controlStyle)
        {
            if (controlStyle == null) throw new ArgumentNullException(nameof(controlStyle));

            return Change(
                expectedModificationLabel, style => style.UpdateControlStyle(controlStyle));
        }

        /// <summary>
        /// The modification is applied to the loaded instance before anything is read from it, so
        /// the label taken on the next line reflects whatever the update method did to it.
        /// </summary>
        private Guid Change(Guid expectedModificationLabel, Action<VisualizationStyle> applyModification)
        {
            var style = _styleRepository.LoadByLabel(expectedModificationLabel);
            applyModification(style);

            var newModificationLabel = style.ModificationLabel;
            // The old, expected label is passed along with the edited style, so the repository is
            // told which stored version this one replaces.
            _styleRepository.ReplaceVersion(expectedModificationLabel, style);
            // The message carries both the old and the new label, so receivers can relate the
            // previous version of the style to the new one.
            _messenger.Send(new StyleModifiedMessage(style.UniqueId, expectedModificationLabel, newModificationLabel));
            return newModificationLabel;
        }
    }
}
