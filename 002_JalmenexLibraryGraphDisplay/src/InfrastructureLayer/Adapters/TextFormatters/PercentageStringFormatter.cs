/*
 * Returns the fixed two-character text "75" for every model and reads none of its properties.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters
{
    public class PercentageStringFormatter : ITextFormatter
    {
        public string Format(IPropertyProvider model) => "75";
    }
}
