/*
 * Returns the same dotted pattern of four three-digit zero groups for every model and reads none
 * of its properties.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters
{
    public sealed class IpStringFormatter : ITextFormatter
    {
        public string Format(IPropertyProvider model) => "000.000.000.000";
    }
}
