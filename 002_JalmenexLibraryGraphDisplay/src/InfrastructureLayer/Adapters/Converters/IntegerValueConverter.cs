/*
 * Converts ints to and from text; both int.Parse and ToString use the current culture.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;

internal sealed class IntegerValueConverter : IValueConverter<int>
{
    public int ConvertFromString(string value)
    {
        return int.Parse(value);
    }

    public string ConvertToString(int value)
    {
        return value.ToString();
    }
}
