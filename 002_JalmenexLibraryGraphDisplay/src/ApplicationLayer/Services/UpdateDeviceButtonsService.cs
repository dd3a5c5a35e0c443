/*
 * Brings the device buttons on each visual editor screen into line with a configuration's button
 * list, matching buttons by device id. It first builds, for every screen, the buttons to drop and
 * the configuration entries to add. If any button to drop still has properties referring to
 * variables, the user must confirm a warning, and cancelling throws before anything changes. It
 * then sends a message for each variable reference held by the dropped buttons, and only after
 * that edits the screens. Example: a screen with ids 1, 2, 3 against configuration ids 2, 3, 4
 * drops 1 and adds 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Exceptions;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.EditrosConfigurations;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Services
{
    public class UpdateDeviceButtonsService
    {
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IMessenger _messenger;

        public UpdateDeviceButtonsService(IDialogMessageService dialogMessageService, IMessenger messenger)
        {
            _dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        }

        public void UpdateByDeviceConfiguration(IEnumerable<VisualEditorModel> screens, GraphicScreenEditorConfiguration configuration)
        {
            var buttonsFromConfiguration = configuration.DeviceButtons;

            // Materialized so that each screen's difference is computed once, and the check and
            // both loops below see the same lists rather than re-running the query.
            var screenDeviceButtonChangeReports = screens
                .Select(screen =>
                {
                    var buttonsFromCurrentScreen = screen.DeviceButtons.ToList();
                    var buttonsToRemove = FindButtonsToRemove(buttonsFromCurrentScreen, buttonsFromConfiguration).ToList();
                    var buttonsToAdd = FindButtonsToAdd(buttonsFromCurrentScreen, buttonsFromConfiguration).ToList();

                    return new ScreenDeviceButtonsChange(screen, buttonsToRemove, buttonsToAdd);
                })
                .ToList();

            // Only removed buttons count here. The dialog appears when at least one of their
            // variable-bearing properties has a non-empty list of variable ids.
            if (screenDeviceButtonChangeReports.SelectMany(update => update.ButtonsToRemove).SelectPropertiesWithVariables()
                .Any(property => property.property.VariablesIds.Any()))
            {
                var reasons = string.Join(Environment.NewLine, new[] { "- " + Properties.Resources.ReferencesFromVisualizationToDeleteFound + "." });
                var message = string.Format(Properties.Resources.ComponentsWillBeRemovedDuringPlatformTransition, reasons);

                if (_dialogMessageService.Show(message, Properties.Resources.JalmenexLogicTitle, MessageBoxButton.OKCancel,
                        MessageBoxImage.Warning) != MessageBoxResult.OK)
                {
                    // Thrown before any message is sent or screen is edited, so cancelling leaves
                    // every screen as it was.
                    throw new OperationAbortedException();
                }
            }
            
            // Reference-removal messages for all screens go out before any screen is edited by the
            // next loop.
            foreach (var screenDeviceButtonChange in screenDeviceButtonChangeReports)
            {
                RemoveVariablesReferences(screenDeviceButtonChange.ButtonsToRemove);
            }

            foreach (var screenDeviceButtonChange in screenDeviceButtonChangeReports)
            {
                // Screens with nothing to drop or nothing to add skip the matching call.
                if (screenDeviceButtonChange.ButtonsToRemove.Any())
                {
                    screenDeviceButtonChange.Screen.RemoveMissedButtons(
                        screenDeviceButtonChange.ButtonsToRemove.Select(button => button.IdOnDevice));
                }

                if (screenDeviceButtonChange.ButtonsToAdd.Any())
                {
                    screenDeviceButtonChange.Screen.AddButtons(screenDeviceButtonChange.ButtonsToAdd);
                }
            }
        }

        /// <summary>
        /// Returns current buttons whose IdOnDevice matches no configuration Id. An empty
        /// configuration makes every current button a candidate for removal.
        /// </summary>
        private static IEnumerable<IDeviceButton> FindButtonsToRemove(
            IEnumerable<IDeviceButton> buttonsFromCurrentScreen,
            IEnumerable<DeviceButtonConfiguration> buttonsFromConfiguration)
        {
            return
                buttonsFromCurrentScreen
                    .Where(currentButton => buttonsFromConfiguration.All(buttonFromConfiguration =>
                        currentButton.IdOnDevice != buttonFromConfiguration.Id));
        }

        /// <summary>
        /// Returns configuration entries whose Id matches no current button's IdOnDevice. A screen
        /// with no buttons receives every entry.
        /// </summary>
        private IEnumerable<DeviceButtonConfiguration> FindButtonsToAdd(
            IEnumerable<IDeviceButton> buttonsFromCurrentScreen,
            IEnumerable<DeviceButtonConfiguration> buttonsFromConfiguration)
        {
            return
                buttonsFromConfiguration
                    .Where(buttonFromConfiguration => buttonsFromCurrentScreen.All(currentButton =>
                        buttonFromConfiguration.Id != currentButton.IdOnDevice));
        }

        /// <summary>
        /// The properties are materialized before the messages are sent.
        /// </summary>
        private void RemoveVariablesReferences(IEnumerable<IDeviceButton> deviceButtonModels)
        {
            deviceButtonModels
                .SelectPropertiesWithVariables()
                .ToList()
                .Select(p => p.property)
                .ForEach(RemoveReferenceToVariableByProperty);
        }

        /// <summary>
        /// Sends one message for each variable id, pairing it with the property's Id.
        /// </summary>
        private void RemoveReferenceToVariableByProperty(IVariableProperty property)
        {
            foreach (var variableId in property.VariablesIds)
            {
                _messenger.Send(new ReferenceToVariableRemovedMessage(variableId, property.Id));
            }
        }

        /// <summary>
        /// Per-screen result of the comparison: the screen, the buttons it should lose and the
        /// configuration entries it should gain.
        /// </summary>
        private sealed class ScreenDeviceButtonsChange
        {
            public VisualEditorModel Screen { get; }
            public IEnumerable<IDeviceButton> ButtonsToRemove { get; }
            public IEnumerable<DeviceButtonConfiguration> ButtonsToAdd { get; }

            public ScreenDeviceButtonsChange(VisualEditorModel screen, IEnumerable<IDeviceButton> buttonsToRemove,
                IEnumerable<DeviceButtonConfiguration> buttonsToAdd)
            {
                Screen = screen;
                ButtonsToRemove = buttonsToRemove;
                ButtonsToAdd = buttonsToAdd;
            }
        }
    }
}
