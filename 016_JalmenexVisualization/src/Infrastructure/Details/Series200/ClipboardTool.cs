/*
 * Copies screens, with their transitions and variables, or a set of control elements to the
 * Windows Forms clipboard as JSON, and pastes them back. Screens go under a fixed format name and
 * elements under a format name taken from resources. Each payload records this tool's serializer
 * version. When pasting, the version is read from the raw text and checked before full
 * deserialization, so data that fails the check is refused. The host packs variables into a string
 * and unpacks them again.
 */
using System.Text.Json;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.ApplicationLayer.CopyPaste;
using Jalmenex.Visualization.ApplicationLayer.Exceptions;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization;
using Jalmenex.Visualization.Infrastructure.Adapters.Series200.Serialization.StoreModels.Elements;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

namespace Jalmenex.Visualization.Infrastructure.Details.Series200;

internal class ClipboardTool : IClipboardTool
{
    /// <summary>
    /// Clipboard format for screen payloads; GetScreenData reads only this format.
    /// </summary>
    private const string DataCopyFormat = "Jalmenex.Visualization.Screens";
    /// <summary>
    /// Version assumed when pasted data has no Version property or its value is null.
    /// </summary>
    private const string DefaultVersion = "2.0.0";
    private readonly IHostContract _host;
    private readonly Version _serializerVersion;
    private readonly JsonSerializerOptions _jsonSerializerOptions;
    private readonly ControlElementFactory _controlElementFactory;

    public ClipboardTool(IHostContract host, ControlElementFactory controlElementFactory,
        Version serializerVersion)
    {
        _serializerVersion = serializerVersion;
        _host = host ?? throw new ArgumentNullException(nameof(host));
        // The same options serve both copying and pasting, so these converters handle the store
        // models in both directions.
        _jsonSerializerOptions = new JsonSerializerOptions
        {
            Converters =
            {
                new ImageConverter(),
                new ObjectToInferredTypesConverter(),
                new TransitionConditionConverter(),
                new ElementConverter(),
                new ElementPropertyConverter(),
                new PrimitiveConverter()
            }
        };
        _controlElementFactory = controlElementFactory;
    }

    /// <summary>
    /// Each copied screen becomes one ScreenClipboardObject and the whole list is serialized as one
    /// JSON array, which GetScreenData reads back as a sequence.
    /// </summary>
    public void SetData(IEnumerable<ScreenCopyData> copyData)
    {
        var list = new List<ScreenClipboardObject>();
        foreach (var copyItem in copyData)
        {
            var screenModel = ScreenDeviceStoreModel.From(copyItem.Device.CreateSnapshot());
            var transitionsModel = copyItem.Transitions
                .Select(item =>
                    TransitionToScreenStoreModel.From(item.CreateSnapshot()))
                .ToArray();
            var variables = _host.PackVariablesToString(copyItem.Variables);
            list.Add(ScreenClipboardObject.From(screenModel, transitionsModel, variables,
                _serializerVersion.ToString()));
        }

        var serializedData = JsonSerializer.Serialize(list, _jsonSerializerOptions);
        System.Windows.Forms.Clipboard.SetData(DataCopyFormat, serializedData);
    }

    /// <summary>
    /// All elements go into a single JSON object, not an array, which GetPastedDataVersion reads
    /// from the root.
    /// </summary>
    public void SetData(ScreenDrawingDataObject copyData)
    {
        var elements = copyData.Elements
            .Select(item => ScreenDocumentTranslator.To(item.CreateSnapshot()));
        var variables = _host.PackVariablesToString(copyData.Variables);
        var clipboardObject =
            ElementsClipboardObject.From(elements, variables, _serializerVersion.ToString());
        var serializedData = JsonSerializer.Serialize(clipboardObject, _jsonSerializerOptions);
        System.Windows.Forms.Clipboard.SetData(
            Jalmenex.Visualization.Properties.Resources.VisualizationDataObject, serializedData);
    }

    /// <summary>
    /// Throws InvalidSerializationVersionException when IsLessByMajorMinor reports this tool's
    /// version lower than the pasted one; the message shows this tool's major and minor numbers.
    /// </summary>
    private void CompareClipboardDataVersion(string dataFromClipboard)
    {
        // Screen payloads are arrays, so the version comes from the first element; element
        // payloads are objects and are read from the root. Without a naming policy the key matches
        // the property name exactly.
        string GetPastedDataVersion()
        {
            // The document is disposed on return; only the extracted string is used after that.
            using var document = JsonDocument.Parse(dataFromClipboard);
            var rootElement = document.RootElement.ValueKind == JsonValueKind.Array &&
                              document.RootElement.GetArrayLength() > 0
                ? document.RootElement[0]
                : document.RootElement;
            return rootElement.TryGetProperty(nameof(ScreenClipboardObject.Version), out var version)
                ? version.GetString() ?? DefaultVersion
                : DefaultVersion;
        }

        if (_serializerVersion.IsLessByMajorMinor(GetPastedDataVersion()))
        {
            throw new InvalidSerializationVersionException(
                string.Format(
                    Jalmenex.Visualization.Properties.Resources.PasteFromHigherVersionError,
                    _serializerVersion.Major, _serializerVersion.Minor));
        }
    }

    /// <summary>
    /// Rebuilds each pasted screen with the host's current device description, so pasted screens
    /// use this host's device rather than the one they came from.
    /// </summary>
    public async Task<IEnumerable<ScreenCopyData>> GetScreenData()
    {
        var pasteData = new List<ScreenCopyData>();
        // Missing data or data that is not a string raises InvalidOperationException with the
        // format error message.
        var dataFromClipboard = System.Windows.Forms.Clipboard.GetData(DataCopyFormat) as string ??
                                throw new InvalidOperationException(
                                    Jalmenex.Visualization.Properties.Resources.ClipboardDataFormatError);
        // The version check runs on the raw text before typed deserialization.
        CompareClipboardDataVersion(dataFromClipboard);
        var clipboardObject =
            JsonSerializer.Deserialize<IEnumerable<ScreenClipboardObject>>(
                dataFromClipboard,
                _jsonSerializerOptions) ?? throw new InvalidOperationException();
        foreach (var screenClipboardObject in clipboardObject)
        {
            var screen = new ScreenDevice(
                screenClipboardObject.ScreenDeviceStoreModel.CreateScreenDeviceSnapshot(),
                _host.GetDeviceDescription(), _controlElementFactory);
            // This Select is lazy, so each enumeration of the transitions creates new
            // TransitionToScreen objects.
            var transitions = screenClipboardObject.TransitionToScreenStoreModels
                .Select(item =>
                    new TransitionToScreen(item.CreateTransitionSnapshot(),
                        default!));

            // Variables are unpacked one screen at a time, in clipboard order, each awaited before
            // the next screen is built.
            var variables = await _host.UnpackVariablesFromString(screenClipboardObject.Variables);
            pasteData.Add(new ScreenCopyData(screen, transitions, variables));
        }

        return pasteData;
    }

    /// <summary>
    /// Checks that the element format is present before reading it, then runs the same version
    /// check used for screens.
    /// </summary>
    public async Task<ScreenDrawingDataObject> GetElementsData()
    {
        if (!System.Windows.Forms.Clipboard.ContainsData(Jalmenex.Visualization.Properties.Resources
                .VisualizationDataObject))
        {
            throw new InvalidOperationException(Jalmenex.Visualization.Properties.Resources
                .ClipboardDataFormatError);
        }

        var dataFromClipboard =
            System.Windows.Forms.Clipboard.GetData(Jalmenex.Visualization.Properties.Resources
                .VisualizationDataObject) as string ?? throw new InvalidOperationException(
                Jalmenex.Visualization.Properties.Resources.ClipboardDataFormatError);
        CompareClipboardDataVersion(dataFromClipboard);
        var clipboardObject =
            JsonSerializer.Deserialize<ElementsClipboardObject>(
                dataFromClipboard,
                _jsonSerializerOptions) ?? throw new InvalidOperationException();
        var variables = await _host.UnpackVariablesFromString(clipboardObject.Variables);

        // One display rendering from the host's device family display is shared by all pasted
        // elements.
        var displayRendering = Factories.DisplayRenderingFactory.Create(
            _host.GetDeviceDescription().DeviceFamily.Display);
        // ToList creates the control elements once instead of on each enumeration of the result.
        return new ScreenDrawingDataObject(
            clipboardObject.ControlElements.Select(
                    item => _controlElementFactory.Create(item.CreateElementSnapshot(),
                        displayRendering))
                .ToList(), variables);
    }

    /// <summary>
    /// Clipboard form of one screen; its property names are the JSON keys, and Version is found by
    /// name in CompareClipboardDataVersion.
    /// </summary>
    private class ScreenClipboardObject
    {
        public string? Version { get; init; }

        #nullable disable
        public ScreenDeviceStoreModel ScreenDeviceStoreModel { get; init; }
        public TransitionToScreenStoreModel[] TransitionToScreenStoreModels { get; init; }
        #nullable enable

        public string? Variables { get; init; }

        internal static ScreenClipboardObject From(ScreenDeviceStoreModel screenDeviceStoreModel,
            IEnumerable<TransitionToScreenStoreModel> transitionToScreenStoreModels,
            string? variables, string version)
        {
            return new ScreenClipboardObject
            {
                ScreenDeviceStoreModel = screenDeviceStoreModel,
                TransitionToScreenStoreModels = transitionToScreenStoreModels.ToArray(),
                Variables = variables,
                Version = version
            };
        }
    }

    /// <summary>
    /// Clipboard form of a set of control elements, carrying their packed variables and the
    /// serializer version.
    /// </summary>
    private class ElementsClipboardObject
    {
        public string? Version { get; init; }
        public string? Variables { get; init; }
        public BaseElementStoreModel[] ControlElements { get; init; } = default!;

        internal static ElementsClipboardObject From(
            IEnumerable<BaseElementStoreModel> controlElements, string variables,
            string version)
        {
            return new ElementsClipboardObject
            {
                ControlElements = controlElements.ToArray(),
                Variables = variables,
                Version = version
            };
        }
    }
}
