/*
 * Returns the same fixed sample text "75" for every model, without reading any property.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;

public class PercentageStringFormatter : ITextFormatter
{
    public string Format(IPropertyProvider model)
    {
        return "75";
    }
}
