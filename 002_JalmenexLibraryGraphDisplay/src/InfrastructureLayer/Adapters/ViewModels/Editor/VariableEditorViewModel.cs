/*
 * View model for a text control that shows a model variable and lets a double click pick another
 * one through the variable selector. The text comes from an optional formatter; without one, it is
 * the variable's own string, or the empty variable's string when there is no variable. Padding is
 * computed from the border thickness by a service and re-announced when the BorderThickness
 * property or the focus border thickness changes. The property handler is removed on deactivation.
 */
using System;
using System.Windows;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    public class VariableEditorViewModel : VisualTextControlViewModel
    {
        private readonly IVariableSelector _variableSelector;
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;
        protected ITextFormatter TextFormatter;

        public VariableEditorViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager, IVariableSelector variableSelector, ChangeAlphaChannelService changeAlphaChannelService, 
      CalculateHeightForControlWithTextService calculateHeightForControlWithTextService, CalculatePaddingForControlService calculatePaddingForControlService, ITextFormatter textFormatter = null) : base(model, themeManager, changeAlphaChannelService, calculateHeightForControlWithTextService)
        {
            // textFormatter may be null, which makes Text fall back to the variable's string;
            // variableSelector is required, and null throws.
            this.TextFormatter = textFormatter;
            this._variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
            this._calculatePaddingForControlService = calculatePaddingForControlService;
            this.DoubleClickCommand = new RelayCommand(this.OnDoubleSelectVariableClick);
            // Models without a BorderThickness property leave this null; Padding then follows the
            // theme border width through BorderThickness.
            if (BorderThicknessProperty != null)
                BorderThicknessProperty.ValueChanged += this.OnBorderThicknessValueChanged;
            Messenger.Register<FocusBorderThicknessChangedMessage>(this, (recipient, message) =>
            {
                this.OnPropertyChanged(nameof(this.Padding));
            });
        }

        /// <summary>
        /// Overrides the base's fixed padding of 2. The base MinHeight reads Padding, so this
        /// computed value also sets the minimum height.
        /// </summary>
        public override Thickness Padding => this._calculatePaddingForControlService.CalculatePadding(this.BorderThickness);

        public string Text
        {
            get
            {
                if (this.TextFormatter != null)
                    return this.TextFormatter.Format(this.Model);

                // Gives the empty variable's string when the model's variable is not a
                // PropertyVariable or holds no variable.
                return (this.Model.Variable() as PropertyVariable)?.Variable?.ToString() ?? ExternalVariables.EmptyVariable.Instance.ToString();
            }
        }

        protected virtual void OnDoubleSelectVariableClick()
        {
            // Only a BasePropertyElement variable is edited. Its current value is passed as
            // IVariable, or null if it is another type, and whatever the selector returns is
            // stored back.
            var prop = this.Model.Variable() as BasePropertyElement;
            if (prop == null)
            {
                return;
            }

            var result = VariablePropertyEditor.SelectVariable(prop.Value as IVariable, prop, this.Model, this._variableSelector);

            prop.Value = result;
        }

        private void OnBorderThicknessValueChanged(object sender, EventArgs e)
        {
            this.OnPropertyChanged(nameof(this.Padding));
        }

        protected override void OnDeactivated()
        {
            if (this.BorderThicknessProperty != null)
                this.BorderThicknessProperty.ValueChanged -= this.OnBorderThicknessValueChanged;
            base.OnDeactivated();
        }
    }
}
