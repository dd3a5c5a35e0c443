/*
 * Builds the System.Text.Json options for clipboard payloads: indented output plus four custom
 * converters. A fresh instance is made on each call, and the converters are tried in list order,
 * so the first one that can handle a type wins.
 */
using System.Text.Json;

using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard
{
    internal static class ClipboardJsonSerializerOptionsFactory
    {
        public static JsonSerializerOptions Create()
        {
            return new JsonSerializerOptions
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
    }
}
