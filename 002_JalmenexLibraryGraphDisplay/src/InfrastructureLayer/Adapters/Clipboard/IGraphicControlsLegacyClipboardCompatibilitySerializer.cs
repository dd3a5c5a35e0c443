/*
 * Produces a string from a call with no arguments, so whatever it serializes must come from the
 * implementing object's own state.
 */
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using System.Xml.Serialization;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal interface IGraphicControlsLegacyClipboardCompatibilitySerializer
{
    string Serialize();
}
