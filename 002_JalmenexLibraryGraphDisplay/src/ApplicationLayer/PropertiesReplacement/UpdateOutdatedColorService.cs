/*
 * Upgrades a model whose "Color" property still holds a BasicControlColorStyles enum value by
 * replacing that value with a long taken from a fixed table. When the model came from the outdated
 * indication control name, the "ColorFalse" property is also set, from a second table keyed by the
 * same old Color value. Models without such a Color value are left untouched.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Enums;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement
{
    internal sealed class UpdateOutdatedColorService : IUpdateOutdatedPropertyService
    {
        private readonly Dictionary<BasicControlColorStyles, long> _colorStyles;
        private readonly Dictionary<BasicControlColorStyles, long> _colorFalseStyles;

        public UpdateOutdatedColorService()
        {
            _colorStyles = new Dictionary<BasicControlColorStyles, long>()
            {
                { BasicControlColorStyles.Green, 4283215696 },
                { BasicControlColorStyles.Blue, 4280391411 },
                { BasicControlColorStyles.Red, 4294198070 },
            };

            _colorFalseStyles = new Dictionary<BasicControlColorStyles, long>
            {
                { BasicControlColorStyles.Green, 4280372514 },
                { BasicControlColorStyles.Blue, 4279389824 },
                { BasicControlColorStyles.Red, 4286595894 },
            };
        }

        public void UpdatePropertyValue(IPropertyProvider model, string outdatedControlName = null)
        {
            var property = model.TryGetProperty("Color");

            // Returns without changes when the property is missing, its value is null, or it holds
            // something other than the enum, such as a long written by an earlier upgrade.
            if (property?.Value is not BasicControlColorStyles outdatedValue)
            {
                return;
            }

            UpdateColorStyle();

            if (outdatedControlName is not null &&
                outdatedControlName.Equals("Jalmenex.LibraryGraphDisplay.Models.IndicationModel"))
            {
                // Runs after the Color update but uses the captured old enum value, so ColorFalse
                // is chosen by the former Color, not by its own current value.
                UpdateColorFalseStyle();
            }

            void UpdateColorStyle()
            {
                if (_colorStyles.TryGetValue(outdatedValue, out var value))
                {
                    property.SetValue(value, true, true);
                }
            }

            void UpdateColorFalseStyle()
            {
                var falseProperty = model.TryGetProperty("ColorFalse");
                if (falseProperty is not null && _colorFalseStyles.TryGetValue(outdatedValue, out var falseValue))
                {
                    falseProperty.SetValue(falseValue, true, true);
                }
            }
        }
    }
}
