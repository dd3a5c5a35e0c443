/*
 * A bar control's view model: it reads its color, range, variable-type and value-visibility
 * settings from named properties, and it keeps the min/max properties in step with the selected
 * variable type. A type change first goes through OnVariableTypeChanging, where the variable-type
 * service can veto it. If it is allowed, OnVariableTypeChanged has the min and max services
 * reconfigure their properties and then resets both to their defaults. Construction runs the same
 * reconfiguration, without the reset, unless the type is SelfDetermined. The two handlers attached
 * in the constructor are detached in OnDeactivated.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

namespace Jalmenex.LibraryGraphDisplay.Controls.Bar
{
    public class BarViewModel : VariableEditorViewModel
    {
        /// <summary>
        /// Inner spacing before the border thickness is subtracted from it; see Padding.
        /// </summary>
        private const int DefaultPadding = 3;

        private readonly BasePropertyElement _colorProperty;
        private readonly BasePropertyElement _minValueProperty;
        private readonly BasePropertyElement _maxValueProperty;
        private readonly BasePropertyElement _variableTypeProperty;
        private readonly BasePropertyElement _valueVisibilityProperty;
        private readonly ChangeMinValueService _changeMinValueService;
        private readonly ChangeMaxValueService _changeMaxValueService;
        private readonly ChangeVariableTypeService _changeVariableTypeService;

        public BarViewModel(
            VisualControlModel model,
            IReadOnlyThemeManager themeManager,
            IVariableSelector variableSelector,
            ChangeAlphaChannelService changeAlphaChannelService,
            ITextFormatter textFormatter,
            ChangeVariableTypeService changeVariableTypeService,
            ChangeMinValueService changeMinValueService,
            ChangeMaxValueService changeMaxValueService,
            CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
            CalculatePaddingForControlService calculatePaddingForControlService
        ) : base(
            model,
            themeManager,
            variableSelector,
            changeAlphaChannelService,
            calculateHeightForControlWithTextService,
            calculatePaddingForControlService,
            textFormatter)
        {
            // Property elements are fetched once by name through the base class and cached for the
            // handlers and getters below.
            _colorProperty = GetProperty("Color");
            _minValueProperty = GetProperty("MinValue");
            _maxValueProperty = GetProperty("MaxValue");
            _variableTypeProperty = GetProperty("VariableType");
            _valueVisibilityProperty = GetProperty("ValueVisibility");

            // The bar is decorated only with a border adorner.
            DecoratorTypes = new List<Type> { typeof(BorderAdorner) };

            _changeMinValueService = changeMinValueService;
            _changeMaxValueService = changeMaxValueService;
            _changeVariableTypeService = changeVariableTypeService;

            // These subscriptions stay live until OnDeactivated removes them.
            _variableTypeProperty.ValueChanged += OnVariableTypeChanged;
            _variableTypeProperty.ValueChanging += OnVariableTypeChanging;

            Initialize();
        }

        private void Initialize()
        {
            var type = (VariableType)_variableTypeProperty.Value;
            // At startup a SelfDetermined type leaves the min/max properties as they were loaded.
            // Other types get the reconfiguration that a type change would give, but the current
            // values are not reset to defaults.
            if (type == VariableType.SelfDetermined)
            {
                return;
            }
            ChangePropertiesParameters(type);
        }

        private void OnVariableTypeChanging(object sender, ValueChangingEventArgs e)
        {
            // The service decides whether the new type can be applied to the model. A false result
            // sets Canceled, so the variable-type property keeps its old value.
            e.Canceled = !_changeVariableTypeService.ChangeProperty(Model, (VariableType)e.NewValue, false);
        }

        private void OnVariableTypeChanged(object sender, PropertyValueEventArgs e)
        {
            // The type is read back from the property, which already holds the accepted new value
            // by the time this runs.
            var variableType = (VariableType)_variableTypeProperty.Value;
            ChangePropertiesParameters(variableType);
            // The reset comes after reconfiguration, so DefaultValue is read as it stands once the
            // services have run. Unlike Initialize, this path does not skip SelfDetermined.
            RestorePropertiesValuesToDefault();
        }

        private void ChangePropertiesParameters(VariableType variableType)
        {
            _changeMinValueService.ChangeProperty(_minValueProperty, variableType);
            _changeMaxValueService.ChangeProperty(_maxValueProperty, variableType);
        }

        private void RestorePropertiesValuesToDefault()
        {
            _minValueProperty.SetValue(_minValueProperty.DefaultValue, true, true);
            _maxValueProperty.SetValue(_maxValueProperty.DefaultValue, true, true);
        }

        /// <summary>
        /// Only a strictly taller-than-wide bar counts as vertical. For example, 40×100 is
        /// vertical, while 50×50 counts as horizontal.
        /// </summary>
        public bool IsVertical => Width < Height;
        public bool IsHorizontal => !IsVertical;

        /// <summary>
        /// The color is stored as a long and converted to a WPF color on each read.
        /// </summary>
        public override Color ActiveColor => ((long)_colorProperty.Value).ToMediaColor();

        /// <summary>
        /// The border eats into the default padding. With a border of 1 the padding is 2, and with
        /// a border of 5 it is clamped to 0 instead of -2.
        /// </summary>
        public override Thickness Padding => new Thickness(Math.Max(DefaultPadding - BorderThickness, 0));

        public bool IsTextVisible => (bool)_valueVisibilityProperty.Value;

        protected override void OnDeactivated()
        {
            // The handlers are detached before the base deactivation runs.
            _variableTypeProperty.ValueChanging -= OnVariableTypeChanging;
            _variableTypeProperty.ValueChanged -= OnVariableTypeChanged;
            base.OnDeactivated();
        }
    }
}
