/*
 * Simulates a two-state button. The state is set either by its bound variable or, when none is
 * bound, by pressing and releasing the Ok key. It picks the text, text colour, background and
 * border, while focus replaces the border colour and thickness with theme values. Property getters
 * compute from _isStateTrue and _isFocused, so every change to either must raise notifications for
 * the dependent names; NotifyPropertyChanged and the IsFocused setter do this. Theme messages
 * about the focus border width or colour re-raise the affected names without changing state.
 */
using System;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using DomainTemplates;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Jalmenex.LibraryGraphDisplay.Simulation.ExecutableAction;
using Color = System.Windows.Media.Color;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    public class ButtonSimulationViewModel : ControlSimulationViewModel, IStateChangingByButtonControl, ISelectableControl
    {
        private bool _isStateTrue;

        private readonly Guid _variableId;
        private readonly string _textTrue;
        private readonly string _textFalse;
        private readonly Color _borderTrueBrush;
        private readonly Color _borderFalseBrush;
        private readonly Color _textTrueForeground;
        private readonly Color _textFalseForeground;
        private readonly Color _backgroundTrueBorder;
        private readonly Color _backgroundFalseBorder;
        private readonly int _shapeThicknessIfNotFocused;

        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;

        public ButtonSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService, ISpecification<VisualControlModel> canBeSelectedSpecification, CalculatePaddingForControlService calculatePaddingForControlService) : base(control, themeManager, simulationService)
        {
            var variableProperty = control.GetProperty<PropertyVariable>("Variable");
            // FirstOrDefault leaves Guid.Empty when the property lists no variable, and
            // IsVariableBound treats that as unbound.
            _variableId = variableProperty.VariablesIds.FirstOrDefault();

            _textTrue = GetPropertyValue<string>("TextTrue");
            _textFalse = GetPropertyValue<string>("TextFalse");
            _borderTrueBrush = ColorsConverter.ToMediaColor(GetPropertyValue<Int64>("LineColorTrue"));
            _borderFalseBrush = ColorsConverter.ToMediaColor(GetPropertyValue<Int64>("LineColorFalse"));
            _textTrueForeground = ColorsConverter.ToMediaColor(GetPropertyValue<Int64>("TextTrueForegroundColor"));
            _textFalseForeground = ColorsConverter.ToMediaColor(GetPropertyValue<Int64>("TextFalseForegroundColor"));
            _backgroundTrueBorder = ColorsConverter.ToMediaColor(GetPropertyValue<Int64>("Color"));
            _backgroundFalseBorder = ColorsConverter.ToMediaColor(GetPropertyValue<Int64>("ColorFalse"));
            _shapeThicknessIfNotFocused = GetPropertyValue<int>("ShapeThickness");

            FontSize = GetPropertyValue<int>("FontSize");
            CornerRadius = GetPropertyValue<Int64>("CornerRadius");
            HorizontalAlignment = AlignmentConverter.ToHorizontalAlignment(GetPropertyValue<DomainLayer.Enums.HorizontalAlignment>("HorizontalAlignment"));
            VerticalAlignment = AlignmentConverter.ToVerticalAlignment(GetPropertyValue<DomainLayer.Enums.VerticalAlignment>("VerticalAlignment"));

            _calculatePaddingForControlService = calculatePaddingForControlService;
            // CanBeSelected is evaluated once here, because the property is init-only.
            CanBeSelected = canBeSelectedSpecification.IsSatisfied(control);

            // The focused thickness comes from the theme, so padding and thickness must be re-read
            // when the theme's focus width changes.
            Messenger.Register<FocusBorderThicknessChangedMessage>(this, (_, _) =>
            {
                OnPropertyChanged(nameof(Padding));
                OnPropertyChanged(nameof(ShapeThickness));
            });

            Messenger.Register<FocusBorderColorChangedMessage>(this, (_, _) =>
            {
                OnPropertyChanged(nameof(BorderBrush));
            });
        }

        public string Text => _isStateTrue ? _textTrue : _textFalse;
        public Color Foreground => _isStateTrue ? _textTrueForeground : _textFalseForeground;
        /// <summary>
        /// Focus takes precedence: a focused button shows the theme's selection colour whatever its
        /// state.
        /// </summary>
        public Color BorderBrush => _isFocused ? BorderBrushIfFocused : BorderBrushIfNotFocused;
        public Color BackgroundBorder => _isStateTrue ? _backgroundTrueBorder : _backgroundFalseBorder;
        public int ShapeThickness => _isFocused ? ShapeThicknessIfFocused : _shapeThicknessIfNotFocused;
        public HorizontalAlignment HorizontalAlignment { get; }
        public VerticalAlignment VerticalAlignment { get; }
        public int FontSize { get; }
        public Int64 CornerRadius { get; }
        public bool CanBeSelected { get; init; }

        /// <summary>
        /// The theme is read on each access, so a theme change shows after the next notification
        /// for these names.
        /// </summary>
        private Color BorderBrushIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;
        private Color BorderBrushIfNotFocused => _isStateTrue ? _borderTrueBrush : _borderFalseBrush;

        private int ShapeThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;

        /// <summary>
        /// Padding follows the current shape thickness, so it changes with focus.
        /// </summary>
        public override System.Windows.Thickness Padding => _calculatePaddingForControlService.CalculatePadding(ShapeThickness);

        private void NotifyPropertyChanged()
        {
            OnPropertyChanged(nameof(Text));
            OnPropertyChanged(nameof(Foreground));
            OnPropertyChanged(nameof(BorderBrush));
            OnPropertyChanged(nameof(BackgroundBorder));
        }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);

            // The base call handles visibility first; only the button's own variable changes its
            // state.
            if (variable != _variableId)
                return;

            _isStateTrue = Convert.ToBoolean(value);
            NotifyPropertyChanged();
        }

        /// <summary>
        /// Backing field for IsFocused, read by BorderBrush and ShapeThickness.
        /// </summary>
        private bool _isFocused;

        public bool IsFocused
        {
            get => _isFocused;
            set
            {
                // Skipping an unchanged value avoids re-raising three notifications.
                if (_isFocused == value) 
                    return;

                _isFocused = value;
                OnPropertyChanged(nameof(ShapeThickness));
                OnPropertyChanged(nameof(BorderBrush));
                OnPropertyChanged(nameof(Padding));
            }
        }

        public bool IsDefaultFocused => false;

        /// <summary>
        /// The event type string is used directly as the name of the property that holds that
        /// event's action group.
        /// </summary>
        public IActionGroup GetActionGroup(string eventType) => Control.GetProperty<PropertyActionGroup>(eventType).ActionGroup;

        public bool TryHandleButtonAction(ActionEvent eventType, Button button)
        {
            // A bound variable owns the state, so key presses drive it only for an unbound button.
            // The result is false in either case.
            if (!IsOkButtonPressedOrReleased(button, eventType) || IsVariableBound())
                return false;

            // Pressed sets true and UnPressed sets false, so the button shows its true look only
            // while the key is held.
            _isStateTrue = eventType == ActionEvent.Pressed;
            NotifyPropertyChanged();
            return false;
        }

        /// <summary>
        /// The or-pattern binds tighter than &amp;&amp;, so this reads as Ok and either Pressed or
        /// UnPressed.
        /// </summary>
        private static bool IsOkButtonPressedOrReleased(Button button, ActionEvent eventType) => button == Button.Ok && eventType is ActionEvent.Pressed or ActionEvent.UnPressed;

        private bool IsVariableBound() => _variableId != Guid.Empty;
    }
}
