/*
 * Base view model for text-bearing controls that adds font size, foreground, alignment and
 * background color. Each of these is read from an optional model property, with a theme value used
 * when the model lacks it. The background color's alpha is tied to the IsBackgroundVisible flag:
 * the constructor applies the flag once, a flag change sets alpha to maximum or minimum, and a
 * color edit while hidden is forced back to minimum alpha. Padding is fixed at 2, and the minimum
 * height is computed from font size, border thickness and padding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Fonts;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
  public class VisualTextControlViewModel : VisualControlViewModel
  {
        protected readonly CalculateHeightForControlWithTextService CalculateHeightForControlWithTextService;
        protected ChangeAlphaChannelService AlphaChannelService;

        protected readonly BasePropertyElement _fontSize;
        protected readonly BasePropertyElement _horizontalAlignment;
        protected readonly BasePropertyElement _foreground;
        protected readonly BasePropertyElement _backgroundColor;
        protected readonly BasePropertyElement _backgroundVisibility;

        protected VisualTextControlViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
            ChangeAlphaChannelService changeAlphaChannelService, CalculateHeightForControlWithTextService calculateHeightForControlWithTextService) : base(model, themeManager)
        {
            this.AlphaChannelService = changeAlphaChannelService;
            this.CalculateHeightForControlWithTextService = calculateHeightForControlWithTextService;

            this._fontSize = this.Model.TryGetProperty("FontSize");
            this._horizontalAlignment = this.Model.TryGetProperty("HorizontalAlignment");
            this._foreground = this.Model.TryGetProperty("Foreground");
            this._backgroundColor = this.Model.TryGetProperty("BackgroundColor");
            this._backgroundVisibility = this.Model.TryGetProperty("IsBackgroundVisible");

            // Each handler is attached only when its property exists; OnDeactivated detaches them
            // under the same checks.
            if (this._backgroundVisibility != null)
            {
                this._backgroundVisibility.ValueChanged += this.BackgroundVisibilityOnValueChanged;
            }

            if (this._backgroundColor != null)
            {
                this._backgroundColor.ValueChanged += this.BackgroundColorOnValueChanged;
            }

            // Runs the visibility handler once so the stored color matches the stored flag from
            // the start; the handler reads the properties and ignores the event arguments.
            this.BackgroundVisibilityOnValueChanged(this, new PropertyValueEventArgs(false, true, false));

            this.DecoratorTypes = new List<Type>() { typeof(BorderAdorner) };

            // Assigns the get-only Padding override once, so this property stays 2 on every side
            // for the instance's lifetime.
            this.Padding = new Thickness(2);
        }

        private void BackgroundVisibilityOnValueChanged(object sender, PropertyValueEventArgs e)
        {
            // Both properties are needed; a model with only one of them keeps its color as stored.
            if (this._backgroundColor == null || this._backgroundVisibility == null)
            {
                return;
            }

            // Both values are unboxed, so the color must be stored as a long and the flag as a
            // bool.
            long color = (long)this._backgroundColor.Value;
            this._backgroundColor.Value = (bool)this._backgroundVisibility.Value ? AlphaChannelService.ChangeAlphaChannelToMax(color) : AlphaChannelService.ChangeAlphaChannelToMin(color);
        }

        private void BackgroundColorOnValueChanged(object sender, PropertyValueEventArgs e)
        {
            if (this._backgroundColor == null || this._backgroundVisibility == null)
            {
                return;
            }

            long color = (long)this._backgroundColor.Value;

            // Only a hidden background whose alpha is not empty is rewritten, so edits made while
            // the background is visible keep the chosen alpha.
            if ((bool)this._backgroundVisibility.Value == false && this.AlphaChannelService.IsAlphaChannelNotEmpty(color))
            {
                this._backgroundColor.Value = this.AlphaChannelService.ChangeAlphaChannelToMin(color);
            }
        }

        public int FontSize
        {
            get
            {
                if (this._fontSize == null)
                {
                    return this.ThemeManager.CurrentTheme.DefaultFontSize;
                }

                // Convert.ToInt32 rounds a fractional size to the nearest integer, with ties to
                // even, so 12.5 becomes 12.
                return Convert.ToInt32(this._fontSize.Value);
            }
        }

        public Color ForegroundColor
        {
            get
            {
                if (this._foreground == null)
                {
                    return this.ThemeManager.CurrentTheme.ControlForegroundColor;
                }

                return ((long)this._foreground.Value).ToMediaColor();
            }
        }

        public virtual HorizontalAlignment HorizontalAlignment
        {
            get
            {
                if (this._horizontalAlignment == null)
                {
                    return this.ThemeManager.CurrentTheme.HorizontalTextAlignment;
                }

                // The stored value is unboxed as the domain alignment enum and mapped to the WPF
                // alignment.
                return AlignmentConverter.ToHorizontalAlignment((Enums.HorizontalAlignment)this._horizontalAlignment.Value);
            }
        }

        public virtual Color BackgroundColor
        {
            get
            {
                if (this._backgroundColor == null)
                {
                    return this.ThemeManager.CurrentTheme.ControlBackgroundColor;
                }

                return ((long)this._backgroundColor.Value).ToMediaColor();
            }
        }

        public override Thickness Padding { get; }

        /// <summary>
        /// Reads the virtual Padding, so a subclass that overrides Padding also changes the minimum
        /// height.
        /// </summary>
        public override double MinHeight => this.CalculateHeightForControlWithTextService.CalculateHeight(this.FontSize, this.BorderThickness, this.Padding);

        /// <summary>
        /// Enum.GetValues returns members sorted by underlying value, so this is the
        /// smallest-valued DefaultFontsSizes member, cast to int and then to double. First throws
        /// if the enum has no members.
        /// </summary>
        protected double DefaultFontSize => (int) Enum.GetValues(typeof(DefaultFontsSizes)).Cast<DefaultFontsSizes>().First();

        protected override void OnDeactivated()
        {
            if (this._backgroundVisibility != null)
            {
                this._backgroundVisibility.ValueChanged -= this.BackgroundVisibilityOnValueChanged;
            }

            if (this._backgroundColor != null)
            {
                this._backgroundColor.ValueChanged -= this.BackgroundColorOnValueChanged;
            }

            // The base then detaches the model handler and this recipient's messenger
            // registrations.
            base.OnDeactivated();
        }
    }
}
