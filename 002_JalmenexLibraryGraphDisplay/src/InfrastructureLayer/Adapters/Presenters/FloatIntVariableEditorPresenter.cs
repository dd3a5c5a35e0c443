/*
 * Manages the dependent properties of a float or integer variable editor. In the constructor it
 * attaches handlers so that MinValue and MaxValue are rounded to the current Precision whenever
 * either of them, or Precision itself, changes. These handlers remain attached until Unsubscribe
 * is called. The other public methods adjust validators for a variable type, reset the properties
 * to their defaults, or rename the variable when it still has the default title.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Resources = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    public sealed class FloatIntVariableEditorPresenter
    {
        private readonly ChangeMinValueService _changeMinValueService;
        private readonly ChangeMaxValueService _changeMaxValueService;
        private readonly ChangeCharactersCountService _changeCharactersCountService;
        private readonly ChangeNamePropertyService _changeNamePropertyService;
        private readonly RoundFloatValueService _roundFloatValueService;
        private readonly BasePropertyElement _minValue;
        private readonly BasePropertyElement _maxValue;
        private readonly BasePropertyElement _charactersCount;
        private readonly BasePropertyElement _nameProperty;
        private readonly BasePropertyElement _isZeroVisibleProperty;
        private readonly BasePropertyElement _precisionProperty;
        private readonly BasePropertyElement _readOnlyProperty;

        public FloatIntVariableEditorPresenter(
            IPropertyProvider model,
            ChangeMinValueService changeMinValueService,
            ChangeMaxValueService changeMaxValueService,
            ChangeCharactersCountService changeCharactersCountService,
            ChangeNamePropertyService changeNamePropertyService,
            RoundFloatValueService roundFloatValueService)
        {
            _changeMinValueService = changeMinValueService;
            _changeMaxValueService = changeMaxValueService;
            _changeCharactersCountService = changeCharactersCountService;
            _changeNamePropertyService = changeNamePropertyService;
            _roundFloatValueService = roundFloatValueService;
            _minValue = model.GetProperty("MinValue");
            _maxValue = model.GetProperty("MaxValue");
            _charactersCount = model.GetProperty("CharactersCount");
            _nameProperty = model.GetProperty("Name");
            _isZeroVisibleProperty = model.GetProperty("IsZeroVisible");
            _precisionProperty = model.GetProperty("Precision");
            _readOnlyProperty = model.GetProperty("ReadOnly");
            // These subscriptions keep the presenter reachable from the property elements until
            // Unsubscribe detaches them.
            this._minValue.ValueChanged += this.OnMinMaxValueChanged;
            this._maxValue.ValueChanged += this.OnMinMaxValueChanged;
            this._precisionProperty.ValueChanged += this.OnPrecisionChanged;
        }

        /// <summary>
        /// Only properties that are not Boolean and hold a boxed double are processed, so integer
        /// values pass through unrounded. A value that already fits the precision is left
        /// untouched.
        /// </summary>
        private void OnMinMaxValueChanged(object sender, PropertyValueEventArgs e)
        {
            if (sender is not BasePropertyElement { TypeProperty: not VariableType.Boolean, Value: double value } basePropertyElement)
            {
                return;
            }

            var precision = (int)this._precisionProperty.Value;
            if (!this._roundFloatValueService.IsRoundingRequired(value, precision))
            {
                return;
            }

            // The handler is detached around the write so that setting the rounded value does not
            // re-enter this method. It is attached again afterwards.
            basePropertyElement.ValueChanged -= this.OnMinMaxValueChanged;

            basePropertyElement.SetValue(this._roundFloatValueService.Round(value, precision), true, true);

            basePropertyElement.ValueChanged += this.OnMinMaxValueChanged;
        }

        /// <summary>
        /// A change of precision reruns the rounding for both bounds. Each property is passed as
        /// the sender, so the same type and value checks apply to it.
        /// </summary>
        private void OnPrecisionChanged(object sender, PropertyValueEventArgs e)
        {
            this.OnMinMaxValueChanged(this._minValue, e);
            this.OnMinMaxValueChanged(this._maxValue, e);
        }

        /// <summary>
        /// Adjusts the min, max and character-count rules to the given type without touching their
        /// current values.
        /// </summary>
        public void ChangePropertiesParameters(VariableType variableType)
        {
            _changeMinValueService.ChangeProperty(_minValue, variableType);
            _changeMaxValueService.ChangeProperty(_maxValue, variableType);
            _changeCharactersCountService.ChangeValidator(_charactersCount, variableType);
        }

        /// <summary>
        /// Six properties are reset to their own defaults. The name is then produced by the service
        /// from the variable type rather than taken from a stored default.
        /// </summary>
        public void RestorePropertiesValuesToDefault(VariableType variableType)
        {
            _minValue.SetValue(_minValue.DefaultValue, true, true);
            _maxValue.SetValue(_maxValue.DefaultValue, true, true);
            _charactersCount.SetValue(_charactersCount.DefaultValue, true, true);
            _isZeroVisibleProperty.SetValue(_isZeroVisibleProperty.DefaultValue, true, true);
            _precisionProperty.SetValue(_precisionProperty.DefaultValue, true, true);
            _readOnlyProperty.SetValue(_readOnlyProperty.DefaultValue, true, true);
            _changeNamePropertyService.ChangeValue(_nameProperty, variableType);
        }

        public void ChangeNameIfItsDefault(VariableType variableType)
        {
            // A name the user has changed no longer equals the resource title and is kept. This
            // call requires the name value to be non-null.
            if (_nameProperty.Value.Equals(Resources.LibraryElementTitleFloatIntEditor))
            {
                _changeNamePropertyService.ChangeValue(_nameProperty, variableType);
            }
        }

        /// <summary>
        /// Detaches exactly the three handlers attached in the constructor.
        /// </summary>
        public void Unsubscribe()
        {
            this._minValue.ValueChanged -= this.OnMinMaxValueChanged;
            this._maxValue.ValueChanged -= this.OnMinMaxValueChanged;
            this._precisionProperty.ValueChanged -= this.OnPrecisionChanged;
        }
    }
}
