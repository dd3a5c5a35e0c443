/*
 * Drives an indicator bound to a variable. At construction it fixes the indicator type and its
 * colours from the control's properties and sets a starting colour. On each update of the bound
 * variable it picks ActiveColor. Multi-coloured indicators map the value to a colour list entry;
 * the other type maps it to an on or off colour.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Media;
    using GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.Converters;
    using Jalmenex.LibraryGraphDisplay.DomainLayer;
    using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
    using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
    using Jalmenex.LibraryGraphDisplay.Simulation;

    /// <summary>
    /// Представление для управления индикатором на симуляции.
    /// </summary>
    public class IndicationSimulationViewModel : VariableBindedControlSimulationViewModel
    {
        private readonly IndicatorType _indicatorType;
        private readonly Color _turnedOnColor;
        private readonly Color _turnedOffColor;
        /// <summary>
        /// Copied into a list once. When several entries share a bound value, the first one wins.
        /// </summary>
        private readonly List<DynamicColor> _colors;
        private readonly Color _outOfListColor;

        public IndicationSimulationViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService)
            : base(control, themeManager, simulationService)
        {
            _indicatorType = GetPropertyValue<IndicatorType>(nameof(IndicatorType));
            _turnedOnColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>(nameof(Color)));
            _turnedOffColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("ColorFalse"));
            _colors = GetPropertyValue<ColorGroup>(nameof(Colors)).DynamicColors.ToList();
            _outOfListColor = ColorsConverter.ToMediaColor(GetPropertyValue<long>("OutOfListColor"));
            // Must run after every colour field above is set, because GetInitialColor reads them.
            ActiveColor = GetInitialColor();
        }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);
            // Updates of other variables only reach the base handling and leave the colour
            // unchanged.
            if (variable != ValueVariableId)
            {
                return;
            }

            if (_indicatorType == IndicatorType.MultiColored)
            {
                // Negative or too-large values make Convert.ToUInt32 throw OverflowException.
                // Example: with entries 1 → red and 3 → green, value 3 gives green and value 2
                // gives the out-of-list colour.
                var converted = Convert.ToUInt32(value);
                var dynamicColor = _colors.FirstOrDefault(c => c.BoundVariableValue == converted);
                ActiveColor = dynamicColor is not null ? ColorsConverter.ToMediaColor(dynamicColor.Color) : _outOfListColor;
            }
            else
            {
                // Any non-zero number converts to true and zero to false; strings must read True
                // or False.
                var isTurnedOn = Convert.ToBoolean(value);
                ActiveColor = isTurnedOn ? _turnedOnColor : _turnedOffColor;
            }
        }

        private Color GetInitialColor()
        {
            // Two-colour indicators start with the turned-on colour; multi-coloured ones with the first
            // list entry, or the out-of-list colour when the list is empty.
            if (_indicatorType != IndicatorType.MultiColored) return _turnedOnColor;

            var dynamicColor = _colors.FirstOrDefault();
            return dynamicColor is not null ? ColorsConverter.ToMediaColor(dynamicColor.Color) : _outOfListColor;
        }
    }
}
