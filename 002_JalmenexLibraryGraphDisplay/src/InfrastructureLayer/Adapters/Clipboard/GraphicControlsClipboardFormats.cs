/*
 * Names the clipboard formats for copied controls; the V2 name is the legacy name with ".V2"
 * appended.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal static class GraphicControlsClipboardFormats
{
    public const string LegacyFormat = "Jalmenex.GraphicalControlFormat";
    public const string Version2Format = LegacyFormat + ".V2";
}
