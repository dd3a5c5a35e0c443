/*
 * Returns a fixed sample of four dotted groups of three zeros for every model, without reading any
 * property.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;

public sealed class IpStringFormatter : ITextFormatter
{
    public string Format(IPropertyProvider model)
    {
        return "000.000.000.000";
    }
}
