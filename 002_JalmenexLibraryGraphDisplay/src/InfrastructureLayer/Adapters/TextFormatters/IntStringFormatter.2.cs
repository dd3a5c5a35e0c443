/*
 * Returns a run of zeros as long as the model's CharactersCount property, or five zeros when that
 * property is absent. For example, a count of 3 gives "000".
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.TextFormatters;

public sealed class IntStringFormatter : ITextFormatter
{
    private const int DefaultCharactersCount = 5;

    public string Format(IPropertyProvider model)
    {
        var charactersCountProp = model.TryGetProperty("CharactersCount");
        var characterCount = charactersCountProp is not null ? Convert.ToInt32(charactersCountProp.Value) : DefaultCharactersCount;
        return new string(Enumerable.Repeat('0', characterCount).ToArray());
    }
}
