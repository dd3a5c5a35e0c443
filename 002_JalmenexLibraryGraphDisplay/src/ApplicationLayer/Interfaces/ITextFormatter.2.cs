/*
 * Contract that produces a formatted string from a property provider model.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    public interface ITextFormatter
    {
        string Format(IPropertyProvider model);
    }
}
