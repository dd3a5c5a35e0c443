/*
 * Exposes a floating-point numeric editor to the simulation. The constructor reads the range and
 * precision from the control's properties, checks the current value against that range, and
 * subscribes to focus border thickness changes so the Padding binding is refreshed. Incoming
 * values are narrowed to float precision by ConvertVariableToValue. IsValid then accepts values
 * that lie within a small tolerance of either bound.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    using System;
    using System.Globalization;
    using System.Windows;
    using CommunityToolkit.Mvvm.Messaging;
    using Jalmenex.GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
    using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
    using Jalmenex.LibraryGraphDisplay.Messages;
    using Jalmenex.LibraryGraphDisplay.Simulation;

    /// <summary>
    /// Данные о плавающем редакторе.
    /// </summary>
    public class FloatEditorSimulationViewModel : NumericEditorSimulationViewModel<double>
    {
        /// <summary>
        /// Tolerance on both bounds, needed because incoming values are rounded to float. Example:
        /// a bound of 10.1 read as double, and the same 10.1 narrowed to float (about 10.1000004),
        /// passes IsValid only because of this margin.
        /// </summary>
        private const float Inaccuracy = 1e-6f;

        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;

        public FloatEditorSimulationViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService,
            CalculatePaddingForControlService calculatePaddingForControlService)
            : base(control, themeManager, simulationService)
        {
            Minimum = GetPropertyValue<double>("MinValue");
            Maximum = GetPropertyValue<double>("MaxValue");
            Precision = GetPropertyValue<int>(nameof(Precision));
            // Must follow the Minimum and Maximum assignments, since IsValid reads them. An
            // out-of-range current value is stored and Error is set.
            NotifyValueIsNotValid(Value);

            _calculatePaddingForControlService = calculatePaddingForControlService;
            // Padding is computed from BorderThickness on every read, so it is re-announced
            // whenever the focus border thickness changes.
            Messenger.Register<FloatEditorSimulationViewModel, FocusBorderThicknessChangedMessage>(
                this,
                (_, _) => OnPropertyChanged(nameof(Padding)));
        }

        /// <summary>
        /// Точность.
        /// </summary>
        public int Precision { get; }

        /// <summary>
        /// Отступ.
        /// </summary>
        public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

        /// <summary>
        /// Проверяет, является ли значение в указанном диапазоне.
        /// </summary>
        protected override bool IsValid(double value)
        {
            return value <= Maximum + Inaccuracy && value >= Minimum - Inaccuracy;
        }

        protected override double ConvertVariableToValue(object value)
        {
            // Strings are parsed with the invariant culture, so a dot is the decimal separator.
            // The float result is widened back to double, so for example 0.1 becomes about
            // 0.10000000149.
            return Convert.ToSingle(value, CultureInfo.InvariantCulture);
        }
    }
}
