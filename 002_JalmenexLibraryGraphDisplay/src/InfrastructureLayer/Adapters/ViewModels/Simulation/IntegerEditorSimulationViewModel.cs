/*
 * Exposes an unsigned integer editor to the simulation. Range bounds come from the control's
 * MinValue and MaxValue properties, the current value is checked against them, and padding is
 * recomputed when the focus border thickness changes. Range checks are exact and inclusive, with
 * no tolerance.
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
    /// Представление для целочисленного редактора на симуляции.
    /// </summary>
    public class IntegerEditorSimulationViewModel : NumericEditorSimulationViewModel<uint>
    {
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;

        public IntegerEditorSimulationViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService,
            CalculatePaddingForControlService calculatePaddingForControlService)
            : base(control, themeManager, simulationService)
        {
            // The property values go through Convert.ToUInt32, so a negative bound throws
            // OverflowException.
            Minimum = Convert.ToUInt32(GetPropertyValue("MinValue"));
            Maximum = Convert.ToUInt32(GetPropertyValue("MaxValue"));
            // Placed after the bounds are set, because IsValid compares against them.
            NotifyValueIsNotValid(Value);

            _calculatePaddingForControlService = calculatePaddingForControlService;
            Messenger.Register<IntegerEditorSimulationViewModel, FocusBorderThicknessChangedMessage>(
                this,
                (_, _) => OnPropertyChanged(nameof(Padding)));
        }

        /// <summary>
        /// Отступ.
        /// </summary>
        public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

        /// <summary>
        /// Проверяет, является ли значение в указанном диапазоне.
        /// </summary>
        protected override bool IsValid(uint value)
        {
            return value <= Maximum && value >= Minimum;
        }

        protected override uint ConvertVariableToValue(object value)
        {
            // Fractional inputs are rounded to the nearest even integer, so 2.5 gives 2 and 3.5
            // gives 4. Negative inputs throw OverflowException.
            return Convert.ToUInt32(value);
        }
    }
}
