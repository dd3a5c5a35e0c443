/*
 * Builds a fresh JsonSerializerOptions for clipboard data on each call, with indented output and
 * four custom converters registered: scalar value store, value, action and visualization resource.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;

internal static class ClipboardJsonSerializerOptionsFactory
{
    /// <summary>
    /// Each call returns a new instance, so a caller can change its options without affecting other
    /// callers.
    /// </summary>
    public static JsonSerializerOptions Create() => new()
    {
        WriteIndented = true,
        Converters =
        {
            new ScalarValueStoreModelConverter(),
            new ValueConverter(),
            new ActionConverter(),
            new VisualizationResourceConverter()
        }
    };
}
