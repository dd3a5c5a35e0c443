/*
 * View model for an indication control in the editor. Its color comes from the model's Color
 * property, which is stored as a long and converted on every read of ActiveColor. It fixes the
 * minimum size at 20 by 20 and draws a border adorner around the control. It passes no text
 * formatter to the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    /// <summary>
    ///     Predstavlja viewmodel za <see cref="IndicationControl"/> koja se koristi u Editoru.
    /// </summary>
    public class IndicationViewModel : VariableEditorViewModel
    {
        /// <summary>
        /// Looked up once in the constructor. Its value must be a boxed long, or the cast in
        /// ActiveColor throws InvalidCastException.
        /// </summary>
        private readonly BasePropertyElement _colorProperty; 

        #region Visible From Outside

        /// <summary>
        ///     Predstavlja boju kontrole.
        /// </summary>
        public override Color ActiveColor => ColorsConverter.ToMediaColor((long)_colorProperty.Value);

        /// <summary>
        /// Together with MinWidth, this keeps the indicator at 20 by 20 or larger.
        /// </summary>
        public override double MinHeight => 20;
        
        public override double MinWidth => 20;
        
        #endregion Visible From Outside
        
        public IndicationViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
            IVariableSelector variableSelector, ChangeAlphaChannelService changeAlphaChannelService,
            CalculateHeightForControlWithTextService calculateHeightForControlWithTextService, 
            CalculatePaddingForControlService calculatePaddingForControlService)
            : base(model, themeManager, variableSelector, changeAlphaChannelService,
                calculateHeightForControlWithTextService, calculatePaddingForControlService, null)
        {
            // Replaces the decorator list with a single entry, so a border adorner is the only
            // decoration.
            DecoratorTypes = new List<System.Type> {typeof(BorderAdorner)};
            _colorProperty = GetProperty("Color");
        }
    }
}
