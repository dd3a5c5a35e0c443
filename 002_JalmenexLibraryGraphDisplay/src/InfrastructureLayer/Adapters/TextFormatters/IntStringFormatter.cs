/*
 * Builds a run of CharactersCount zeros for an integer value, or five when the property is absent;
 * a count of 3 gives "000".
 */
using System;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters
{
    public sealed class IntStringFormatter : ITextFormatter
    {
        private const int DefaultCharactersCount = 5;

        public string Format(IPropertyProvider model)
        {
            var charactersProperty = model.TryGetProperty("CharactersCount");
            // Convert.ToInt32 throws on an unconvertible value, and a negative count makes
            // Enumerable.Repeat throw.
            var charactersCount = charactersProperty != null ? Convert.ToInt32(charactersProperty.Value) : DefaultCharactersCount;

            return new string(Enumerable.Repeat('0', charactersCount).ToArray());
        }
    }
}
