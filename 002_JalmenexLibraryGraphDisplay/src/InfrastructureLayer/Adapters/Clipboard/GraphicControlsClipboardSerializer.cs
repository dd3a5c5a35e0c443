/*
 * Turns controls and resources into a JSON clipboard payload and back. Serialize wraps the
 * translated store models in one envelope with the schema version, this serializer's version, the
 * descriptor's visual-objects resource id and the source metadata. Deserialize parses that
 * envelope and rejects it on a schema mismatch, on a different resource id, or when the
 * major/minor check fails; it then translates the controls and resources back against the
 * visualization root. Host event publishing is frozen while reading. Failures from JSON parsing
 * and from the translators are rewrapped as InvalidGraphicControlsClipboardFormatException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Exceptions;
using Jalmenex.GraphicInterfaces;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

internal sealed class GraphicControlsClipboardSerializer : IGraphicControlsClipboardSerializer
{
    private readonly IDisplayDescriptor _descriptor;

    private readonly IHost _host;

    private readonly JsonSerializerOptions _serializerOptions =
        Serialization.GraphicControlsClipboard.ClipboardJsonSerializerOptionsFactory.Create();

    /// <summary>
    /// Written into every payload and compared on read by major and minor only.
    /// </summary>
    private readonly Version _serializerVersion;

    private readonly Serialization.GraphicControlsClipboard.IControlStoreModelTranslator
        _controlStoreModelTranslator;

    private readonly Serialization.GraphicControlsClipboard.IResourceStoreModelTranslator
        _resourceStoreModelTranslator;

    public GraphicControlsClipboardSerializer(IDisplayDescriptor descriptor, IHost host, Version serializerVersion,
        Serialization.GraphicControlsClipboard.IControlStoreModelTranslator controlStoreModelTranslator,
        Serialization.GraphicControlsClipboard.IResourceStoreModelTranslator resourceStoreModelTranslator)
    {
        _descriptor = descriptor ?? throw new ArgumentNullException(nameof(descriptor));
        _host = host ?? throw new ArgumentNullException(nameof(host));
        _serializerVersion = serializerVersion ?? throw new ArgumentNullException(nameof(serializerVersion));
        _controlStoreModelTranslator = controlStoreModelTranslator ??
                                       throw new ArgumentNullException(nameof(controlStoreModelTranslator));
        _resourceStoreModelTranslator = resourceStoreModelTranslator;
    }

    /// <summary>
    /// Envelope layout version; read rejects any payload whose SchemaVersion differs, higher or
    /// lower, unlike the product version check.
    /// </summary>
    private const int SchemaVersion = 1;

    #region IGraphicControlsClipboardSerializer

    public string Serialize(IEnumerable<ControlModel> controls, IEnumerable<VisualizationResourceData> resources,
        GraphicControlsSourceMetadata sourceContext)
    {
        if (controls == null)
            throw new ArgumentNullException(nameof(controls));

        if (sourceContext == null)
            throw new ArgumentNullException(nameof(sourceContext));

        // The controls sequence is enumerated once here, before serialization starts.
        var controlsList = controls.ToList();

        try
        {
            // Controls and resources each pass through their translator and are stored as arrays;
            // the envelope carries every field that Deserialize later checks.
            return JsonSerializer.Serialize(
                new Serialization.GraphicControlsClipboard.ClipboardStoreModel
                {
                    SchemaVersion = SchemaVersion,
                    Version = _serializerVersion.ToString(),
                    VisualObjectsResourceId = _descriptor.ResourceVisualObjects,
                    SourceMetadata = sourceContext,
                    Controls = controlsList.Select(_controlStoreModelTranslator.ToStoreModel).ToArray(),
                    Resources = resources.Select(_resourceStoreModelTranslator.ToStoreModel).ToArray()
                },
                _serializerOptions);
        }
        catch (ArgumentException ex)
        {
            // ArgumentException and InvalidOperationException from translation or JsonSerializer
            // surface as the clipboard format exception, with the original kept as the inner
            // exception.
            throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data", ex);
        }
        catch (InvalidOperationException ex)
        {
            throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains unsupported graphic control data", ex);
        }
    }

    public GraphicControlsClipboardData Deserialize(string data, IVisualizationRoot visualizationRoot)
    {
        if (data == null)
            throw new ArgumentNullException(nameof(data));

        if (visualizationRoot == null)
            throw new ArgumentNullException(nameof(visualizationRoot));

        try
        {
            // Event publishing stays frozen while controls are rebuilt against the visualization
            // root; the finally block unfreezes it on success and on every exception.
            _host.FreezeEventPublishing();
            var storeModel = DeserializeStoreModel(data);

            // Exact match required: while this code writes 1, a payload with SchemaVersion 2 or 0
            // is refused.
            if (storeModel.SchemaVersion != SchemaVersion)
                throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                    "Clipboard schema version is not supported", null);

            // Controls whose visual-objects resource id differs from this descriptor's are refused
            // with a plain ArgumentException and a localized message, not with the format
            // exception.
            if (storeModel.VisualObjectsResourceId != _descriptor.ResourceVisualObjects)
                throw new ArgumentException(Resources.ErrorPasteControlFromAnotherProjectType);

            // Checked last, after the envelope is known to be valid; the message carries this
            // serializer's major and minor, for example 3 and 1 for version 3.1.0.
            if (_serializerVersion.IsLessByMajorMinor(storeModel.Version))
                throw new InvalidSerializationVersionException(string.Format(
                    Resources.PasteFromHigherVersionError, _serializerVersion.Major, _serializerVersion.Minor));

            // Controls are translated before resources; an error in either means no result is
            // built.
            return new GraphicControlsClipboardData(
                DeserializeControls(storeModel, visualizationRoot),
                DeserializeResources(storeModel),
                storeModel.SourceMetadata);
        }
        finally
        {
            _host.UnfreezeEventPublishing();
        }
    }

    #endregion

    private Serialization.GraphicControlsClipboard.ClipboardStoreModel DeserializeStoreModel(string data)
    {
        try
        {
            // A JSON literal null deserializes to null and becomes the format exception; malformed
            // JSON raises JsonException, which is rewrapped below.
            return JsonSerializer.Deserialize<Serialization.GraphicControlsClipboard.ClipboardStoreModel>(
                       data,
                       _serializerOptions)
                   ?? throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                       "Clipboard contains invalid graphic control data", null);
        }
        catch (JsonException ex)
        {
            throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                "Clipboard data has invalid JSON format", ex);
        }
    }

    private IReadOnlyCollection<ControlModel> DeserializeControls(
        Serialization.GraphicControlsClipboard.ClipboardStoreModel storeModel,
        IVisualizationRoot visualizationRoot)
    {
        try
        {
            // A missing Controls array is refused, while an empty one yields an empty collection.
            // Each control is rebuilt against the visualization root, and ToArray forces the
            // translation inside the try so translator errors are caught.
            return (storeModel.Controls ??
                    throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                        "Clipboard contains invalid graphic control data", null))
                .Select(control => _controlStoreModelTranslator.ToControlModel(control, visualizationRoot))
                .ToArray();
        }
        catch (Exception ex) when (ex is ArgumentException or InvalidOperationException)
        {
            throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains invalid graphic control data", ex);
        }
    }

    private IReadOnlyCollection<VisualizationResourceData> DeserializeResources(
        Serialization.GraphicControlsClipboard.ClipboardStoreModel storeModel)
    {
        try
        {
            // Same rule as for controls: null Resources is refused, and ToArray makes translator
            // failures happen inside the try.
            return (storeModel.Resources ??
                    throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                        "Clipboard contains invalid graphic control data", null))
                .Select(resource => _resourceStoreModelTranslator.ToResourceData(resource))
                .ToArray();
        }
        catch (Exception ex) when (ex is ArgumentException or InvalidOperationException)
        {
            throw new Serialization.GraphicControlsClipboard.InvalidGraphicControlsClipboardFormatException(
                "Clipboard contains invalid graphic control data", ex);
        }
    }
}
