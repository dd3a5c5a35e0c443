/*
 * Converts values of type T to and from their string form.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

public interface IValueConverter<T>
{
    T ConvertFromString(string value);
    string ConvertToString(T value);
}
