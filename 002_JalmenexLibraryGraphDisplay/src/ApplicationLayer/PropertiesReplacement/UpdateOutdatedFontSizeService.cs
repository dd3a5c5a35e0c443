/*
 * Replaces an outdated font size in a model's "FontSize" property with its current equivalent,
 * mapping the single entry Size64 to DefaultFontsSizes.Size48; other sizes and models without the
 * property are left alone.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Fonts;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement
{
    internal sealed class UpdateOutdatedFontSizeService : IUpdateOutdatedPropertyService
    {
        private readonly Dictionary<OutdatedFontsSizes, DefaultFontsSizes> _fonts;

        public UpdateOutdatedFontSizeService()
        {
            _fonts = new Dictionary<OutdatedFontsSizes, DefaultFontsSizes>()
            {
                { OutdatedFontsSizes.Size64, DefaultFontsSizes.Size48 },
            };
        }

        public void UpdatePropertyValue(IPropertyProvider model, string outdatedControlName = null)
        {
            var property = model.TryGetProperty("FontSize");

            // The stored value is typed as DefaultFontsSizes and cast to OutdatedFontsSizes, so
            // the lookup matches by the underlying enum number rather than by member name.
            if (property?.Value is DefaultFontsSizes outdatedValue &&
                _fonts.TryGetValue((OutdatedFontsSizes)outdatedValue, out var value))
            {
                property.SetValue(value, true, true);
            }
        }
    }
}
