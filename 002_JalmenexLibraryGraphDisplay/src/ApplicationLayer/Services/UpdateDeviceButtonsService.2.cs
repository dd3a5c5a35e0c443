/*
 * Brings each given screen's device buttons in line with a device configuration, matching a
 * button's IdOnDevice against a configuration Id. All per-screen remove and add sets are computed
 * first. If any button to be removed has a property bound to variables, the user must confirm a
 * warning or the operation aborts before anything changes. Then a
 * ReferenceToVariableRemovedMessage goes out through the messenger for each bound variable, and
 * only afterwards are buttons removed from and added to each screen.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Exceptions;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;
using Jalmenex.LibraryGraphDisplay.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Services
{
    public class UpdateDeviceButtonsService
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IMessenger _messenger;

        public UpdateDeviceButtonsService(
            IDialogMessageService dialogMessageService,
            IMessenger messenger)
        {
            _dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        public void UpdateByDeviceConfiguration(
            IEnumerable<VisualEditorModel> screens,
            GraphicScreenEditorConfiguration configuration)
        {
            var buttonsFromConfiguration = configuration.DeviceButtons;

            var screenDeviceButtonsChanges = screens
                .Select(screen =>
                {
                    // The screen's buttons and both computed sets are materialized here, so the
                    // warning check, the messages and the edits all use sets evaluated once,
                    // before any screen is changed.
                    var buttonsFromCurrentScreen = screen.DeviceButtons.ToList();
                    var buttonsToRemove = FindButtonsToRemove(buttonsFromCurrentScreen, buttonsFromConfiguration).ToList();
                    var buttonsToAdd = FindButtonsToAdd(buttonsFromCurrentScreen, buttonsFromConfiguration).ToList();

                    return new ScreenDeviceButtonsChange(screen, buttonsToRemove, buttonsToAdd);
                })
                .ToList();


            // The warning appears only when at least one removed button on any screen has a
            // property with at least one variable id; otherwise the update continues without
            // asking.
            if (screenDeviceButtonsChanges
                .SelectMany(update => update.ButtonsToRemove)
                .SelectPropertiesWithVariables()
                .Any(property => property.property.VariablesIds.Any()))
            {
                // Joining a single item returns it unchanged, so the warning is just "- " followed
                // by the resource text and a period.
                var variablesMissingWarning = string.Join(
                    Environment.NewLine,
                    $"- {Resources.ReferencesFromVisualizationToDeleteFound}.");

                var dialogMessage = string.Format(
                    Resources.ComponentsWillBeRemovedDuringPlatformTransition,
                    variablesMissingWarning);

                var result = _dialogMessageService.Show(dialogMessage, Resources.JalmenexLogicTitle, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                // Cancel, or any result other than OK, throws before any message is sent or any
                // button is touched, leaving all screens as they were.
                if (result != MessageBoxResult.OK)
                {
                    throw new OperationAbortedException();
                }
            }

            // References for all screens are released before any screen is edited, while the
            // removed buttons are still on their screens.
            foreach (var screenDeviceButtonsChange in screenDeviceButtonsChanges)
            {
                RemoveVariablesReferences(screenDeviceButtonsChange.ButtonsToRemove);
            }


            foreach (var update in screenDeviceButtonsChanges)
            {
                if (update.ButtonsToRemove.Any())
                {
                    update.Screen.RemoveMissedButtons(update.ButtonsToRemove.Select(button => button.IdOnDevice));
                }

                if (update.ButtonsToAdd.Any())
                {
                    update.Screen.AddButtons(update.ButtonsToAdd);
                }
            }
        }


        /// <summary>
        /// Keeps a current button when no configuration entry has its IdOnDevice. E.g. screen ids
        /// {1, 2, 3} against configuration ids {2, 3, 4} give {1} here and {4} from
        /// FindButtonsToAdd. An empty configuration marks every button for removal.
        /// </summary>
        private static IEnumerable<IDeviceButton> FindButtonsToRemove(
            IEnumerable<IDeviceButton> buttonsFromCurrentScreen,
            IEnumerable<DeviceButtonConfiguration> buttonsFromConfiguration)
        {
            return buttonsFromCurrentScreen
                .Where(currentButton => buttonsFromConfiguration
                        .All(buttonFromConfiguration => currentButton.IdOnDevice != buttonFromConfiguration.Id));
        }


        /// <summary>
        /// Mirror of FindButtonsToRemove: returns configuration entries whose Id matches no button
        /// already on the screen. Each check scans the other list, so the cost grows with the
        /// product of both sizes.
        /// </summary>
        private IEnumerable<DeviceButtonConfiguration> FindButtonsToAdd(
            IEnumerable<IDeviceButton> buttonsFromCurrentScreen,
            IEnumerable<DeviceButtonConfiguration> buttonsFromConfiguration)
        {
            return buttonsFromConfiguration
                .Where(buttonFromConfiguration => buttonsFromCurrentScreen
                        .All(currentButton => buttonFromConfiguration.Id != currentButton.IdOnDevice));
        }


        private void RemoveVariablesReferences(
            IEnumerable<IDeviceButton> deviceButtonModels)
        {
            deviceButtonModels
                .SelectPropertiesWithVariables()
                .ToList()
                .Select(p => p.property)
                .ForEach(RemoveReferenceToVariableByProperty);
        }

        /// <summary>
        /// Sends one message per variable id, each paired with the property's own Id.
        /// </summary>
        private void RemoveReferenceToVariableByProperty(
            IVariableProperty property)
        {
            foreach (var variablesId in property.VariablesIds)
            {
                _messenger.Send(new ReferenceToVariableRemovedMessage(variablesId, property.Id));
            }
        }

        /// <summary>
        /// Pairs a screen with the buttons it must lose and the configuration entries it must gain.
        /// </summary>
        private sealed class ScreenDeviceButtonsChange
        {
            public VisualEditorModel Screen { get; }

            public IEnumerable<IDeviceButton> ButtonsToRemove { get; }

            public IEnumerable<DeviceButtonConfiguration> ButtonsToAdd { get; }

            public ScreenDeviceButtonsChange(
                VisualEditorModel screen,
                IEnumerable<IDeviceButton> buttonsToRemove,
                IEnumerable<DeviceButtonConfiguration> buttonsToAdd)
            {
                Screen = screen;
                ButtonsToRemove = buttonsToRemove;
                ButtonsToAdd = buttonsToAdd;
            }
        }
    }
}
