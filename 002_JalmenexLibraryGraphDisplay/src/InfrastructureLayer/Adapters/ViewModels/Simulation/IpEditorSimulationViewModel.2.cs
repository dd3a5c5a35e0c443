/*
 * Simulates an IP editor whose value is a uint held in two fields: _value has the latest value
 * from either the user or the host, and _displayedValue has what the view shows. Edits made
 * through Value update both fields, mark the data as not applied and send the value to the host.
 * Host updates arrive through UpdateValue, which always updates _value but refreshes the shown
 * value only while the control is unfocused, then marks the data applied. Padding is computed from
 * the border thickness and is raised again whenever a FocusBorderThicknessChangedMessage arrives.
 */
using System;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    public class IpEditorSimulationViewModel : EditControlSimulationViewModel
    {
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
        private uint _value;
        private uint _displayedValue;

        public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

        public IpEditorSimulationViewModel(VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService,
            CalculatePaddingForControlService calculatePaddingForControlService)
            : base(control, themeManager, simulationService)
        {
            _calculatePaddingForControlService = calculatePaddingForControlService;

            // The message content is not used; it only raises a Padding change so bindings read
            // the recomputed value.
            Messenger.Register<FocusBorderThicknessChangedMessage>(this, (_, _) =>
            {
                OnPropertyChanged("Padding");
            });
        }

        public uint Value
        {
            get
            {
                return _displayedValue;
            }
            set
            {
                // Setting the value already shown does nothing, so no repeated host update is
                // sent.
                if (value.Equals(_displayedValue))
                {
                    return;
                }

                // Any change from the user first marks the data as not yet applied and pushes the
                // value to the host.
                IsDataApplied = false;
                _displayedValue = value;
                _value = value;
                SimulationService.UpdateHostWithVariableValue(ValueVariableId, value);
                OnPropertyChanged();
            }
        }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);

            if (variable != ValueVariableId)
            {
                return;
            }

            _value = Convert.ToUInt32(value);

            // While focused only _value changes, so the view keeps showing what the user entered.
            if (!IsFocused)
            {
                // Set directly, so the host's own value is not sent back to the host.
                _displayedValue = _value;
                OnPropertyChanged("Value");
            }

            // Set last, so a device update always ends with IsDataApplied true.
            IsDataApplied = true;
        }
    }
}
