/*
 * Holds the value of an IP address editor as a uint bound to a simulation variable. User edits
 * through Value are sent to the host at once and mark the data as not applied. Values arriving
 * from the host are recorded, shown unless the editor has focus, and then mark the data as
 * applied. Padding is re-announced on focus border thickness changes.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    using System;
    using System.Windows;
    using CommunityToolkit.Mvvm.Messaging;
    using Jalmenex.GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
    using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
    using Jalmenex.LibraryGraphDisplay.Messages;
    using Jalmenex.LibraryGraphDisplay.Simulation;

    /// <summary>
    /// Данные для редактора IP-адреса.
    /// </summary>
    public class IpEditorSimulationViewModel : EditControlSimulationViewModel
    {
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;

        /// <summary>
        /// The most recent value from either the user or the host, kept separately from the shown
        /// value.
        /// </summary>
        private uint _value;
        /// <summary>
        /// The value shown in the editor. It lags behind host updates while the editor is focused.
        /// </summary>
        private uint _displayedValue;

        public IpEditorSimulationViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService,
            CalculatePaddingForControlService calculatePaddingForControlService)
            : base(control, themeManager, simulationService)
        {
            _calculatePaddingForControlService = calculatePaddingForControlService;
            Messenger.Register<IpEditorSimulationViewModel, FocusBorderThicknessChangedMessage>(
                this,
                (_, _) => OnPropertyChanged(nameof(Padding)));
        }

        /// <summary>
        /// Отступ.
        /// </summary>
        public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

        /// <summary>
        /// Значение, помещенное в поле ввода.
        /// </summary>
        public uint Value
        {
            get => _displayedValue;
            set
            {
                if (value.Equals(_displayedValue))
                {
                    return;
                }

                // Stays false until the host reports the variable back through UpdateValue.
                IsDataApplied = false;
                _displayedValue = value;
                _value = value;
                SimulationService.UpdateHostWithVariableValue(ValueVariableId, value);
                OnPropertyChanged(nameof(Value));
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
            // While focused, a host value does not overwrite what the user is typing, but it is
            // still stored in _value.
            if (!IsFocused)
            {
                // Set directly, so the host's own value is not sent back to the host.
                _displayedValue = _value;
                OnPropertyChanged(nameof(Value));
            }

            // Set even when focused, because the host has reported a value.
            IsDataApplied = true;
        }
    }
}
