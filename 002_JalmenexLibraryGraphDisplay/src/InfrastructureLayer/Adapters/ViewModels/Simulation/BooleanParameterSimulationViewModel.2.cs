/*
 * Renders a boolean parameter as a toggle switch. Its sizes come from the control's font size and
 * cell border, and UpdateValue stores the state, which in turn selects the background colour and
 * the side the thumb sits on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DeviceActions;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    internal sealed class BooleanParameterSimulationViewModel : BaseParameterSimulationViewModel, IActionParameter
    {
        private bool _state;
        private readonly Guid _valueVariableId;

        public BooleanParameterSimulationViewModel(Parameter parameter, IPropertyProvider controlModel, CalculateHeightForControlWithTextService calculateMinHeightService) : base(parameter)
        {
            _valueVariableId = parameter.Variable.Id;

            ThumbColor = Color.FromRgb(42, 140, 121);

            var borderThicknessProperty = controlModel.GetProperty("EditedCellBorderThickness");
            BorderThickness = Convert.ToInt32(borderThicknessProperty.Value);

            var fontSizeProperty = controlModel.GetProperty("FontSize");
            FontSize = Convert.ToInt32(fontSizeProperty.Value);

            // Height is the minimum that fits text of this font size inside the border plus the
            // base class's default padding.
            Height = calculateMinHeightService.CalculateHeight(FontSize, BorderThickness, new Thickness(DefaultPadding));

            var isReadOnly = controlModel.GetProperty("ReadOnly");
            bool isReadOnlyValue = (bool)isReadOnly.Value;

            // A read-only switch gets no action; otherwise activating it toggles the bound
            // variable.
            Action = isReadOnlyValue ? null : new ActionGroup(new List<IAction>() {new DeviceActionWithVariable(ActionType.VariableBooleanChange, parameter.Variable)});
        }

        private int BorderThickness { get; }
        public Color BackgroundColor => _state ? BackgroundTrueColor : BackgroundFalseColor;
        public HorizontalAlignment ThumbHorizontalAlignment => _state ? HorizontalAlignment.Right : HorizontalAlignment.Left;

        public Color ThumbColor { get; }
        public int FontSize { get; }
        public double Height { get; }
        /// <summary>
        /// The switch is twice as wide as it is tall, and its corners are half the height, giving a
        /// rounded track. With Height 30 and border 2, the thumb margin is 5, the thumb is 20
        /// across and the track is 60 wide.
        /// </summary>
        public double Width => Height * 2;
        public long CornerRadius => (long) (Height / 2);
        
        public double ThumbMargin => Height / 10 + BorderThickness;
        public double ThumbDiameter => Height - 2 * ThumbMargin;
            
        public override void UpdateValue(Guid variableId, object value)
        {
            // Updates for other variables are ignored, so the switch follows only its own value
            // variable.
            if (variableId!=_valueVariableId)
                return;

            _state = Convert.ToBoolean(value);
            // Both derived properties depend on _state, so each must be raised by name after the
            // state changes.
            OnPropertyChanged(nameof(BackgroundColor));
            OnPropertyChanged(nameof(ThumbHorizontalAlignment));
        }

        public override bool IsSelected { get; set; }

        public IActionGroup Action { get; }

        private static readonly Color BackgroundFalseColor = Color.FromRgb(192, 192, 192);
        private static readonly Color BackgroundTrueColor = Color.FromRgb(255, 255, 255);
    }
}
