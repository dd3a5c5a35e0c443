/*
 * Keeps the "IsDefaultFocused" flag from being set on two controls of one screen by handling two
 * messenger messages. When a control's flag is about to turn true and its screen already has a
 * flagged control, the user confirms: No cancels the change, any other answer clears the existing
 * flag. When pasted controls carry the flag and the target screen already has one, Yes clears the
 * existing flag, No clears the pasted one, and Cancel aborts the paste. Cancellation works by
 * setting Cancel on the message for the sender to honour.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal class DefaultFocusedUniquenessService
    {
        #region Properties

        private readonly IVisualizationRoot _visualizationRoot;

        private readonly IDialogMessageService _dialogMessageService;
        #endregion Properties

        #region Constructor

        public DefaultFocusedUniquenessService(IMessenger messenger
            , IVisualizationRoot visualizationRoot
            , IDialogMessageService dialogMessageService)
        {
            _visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
            _dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));

            messenger.Register<DefaultFocusedUniquenessService, DefaultFocusedChangingMessage>(this, (r, msg) => r.OnDefaultFocusedChanging(msg));
            messenger.Register<DefaultFocusedUniquenessService, ControlsPastingMessage>(this, (r, msg) => r.OnControlsPasting(msg));
        }

        #endregion Constructor

        #region Event handling

        private void OnDefaultFocusedChanging(DefaultFocusedChangingMessage msg)
        {
            // Only a change to a boxed true is checked; clearing the flag or a non-bool value
            // passes through.
            if (msg.NewValue is not bool isSet || !isSet)
            {
                return;
            }

            var screen = _visualizationRoot.GetScreenWithControl(msg.ModelId);

            // A control not found on any screen, or a screen without a model, is let through
            // unchecked.
            if (screen?.ScreenModel is null)
            {
                return;
            }

            var defaultFocusedControl = GetDefaultFocusedControl(screen.ScreenModel);

            if (defaultFocusedControl is null)
            {
                return;
            }

            if (_dialogMessageService.Show(Resources.ConfirmDefaultFocusedReassignmentMessage,
                    Resources.JalmenexLogicTitle, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
            {
                msg.Cancel = true;
                return;
            }

            UnsetDefaultFocus(defaultFocusedControl);
        }

        private void OnControlsPasting(ControlsPastingMessage msg)
        {
            // Only the first flagged pasted control is considered, and only that one is cleared in
            // the No branch.
            var pastingDefaultFocusedControl = msg.Controls.FirstOrDefault(control =>
                control.Properties.Any(
                    property => property is not null
                                && property.Name == "IsDefaultFocused"
                                && property.Value is true));

            if (pastingDefaultFocusedControl is null)
            {
                return;
            }

            // The target id must match one of the user screen nodes, or the paste fails with
            // InvalidOperationException.
            var targetScreen = _visualizationRoot.UserScreenNodes.FirstOrDefault(screen => screen.Id == msg.TargetScreenId)
                               ?? throw new InvalidOperationException();

            var defaultFocusedControl = GetDefaultFocusedControl(targetScreen.ScreenModel);

            if (defaultFocusedControl is null)
            {
                return;
            }

            // Any result other than Yes, No or Cancel changes nothing and does not cancel the
            // paste.
            switch (_dialogMessageService.Show(Resources.ConfirmDefaultFocusedReassignmentOnPasteMessage,
                        Resources.JalmenexLogicTitle, MessageBoxButton.YesNoCancel, MessageBoxImage.Warning))
            {
                case MessageBoxResult.Yes:
                    UnsetDefaultFocus(defaultFocusedControl);
                    return;
                case MessageBoxResult.No:
                    UnsetDefaultFocus(pastingDefaultFocusedControl);
                    return;
                case MessageBoxResult.Cancel:
                    msg.Cancel = true;
                    return;
            }
        }

        #endregion Event handling

        #region Implementations

        /// <summary>
        /// Returns the first control that has a non-null property named "IsDefaultFocused" whose
        /// value is boxed true, or null if there is none.
        /// </summary>
        private static IControl? GetDefaultFocusedControl(IUserGraphicScreen screen)
        {
            return screen.ControlElements
                .FirstOrDefault(control =>
                    control.Properties.Any(
                        property => property is not null
                                    && property.Name == "IsDefaultFocused"
                                    && property.Value is true));
        }

        /// <summary>
        /// Clears the first property named "IsDefaultFocused"; a control without one is left as it
        /// is.
        /// </summary>
        private static void UnsetDefaultFocus(IControl control)
        {
            var property = control
                .Properties
                .FirstOrDefault(property => property.Name == "IsDefaultFocused");

            if (property is not null)
            {
                property.Value = false;
            }
        }

        #endregion Implementations

    }
}
