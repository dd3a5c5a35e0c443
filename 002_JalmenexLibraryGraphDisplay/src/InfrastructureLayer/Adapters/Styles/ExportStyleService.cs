/*
 * Writes a visualization style to a file the user picks, as an archive of three UTF-8 text
 * entries. The entries hold the style template as JSON, metadata as JSON built with a rendered
 * preview image, and the minimum application version needed to read the file. The import services
 * read back the same entry names and decode the template with the same property converter.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;
using System;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Windows;
using LocalisateResources = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;

internal sealed class ExportStyleService : IExportStyleService
{
    /// <summary>
    /// Written as the MinRequiredVersion entry; the importers parse it and reject the file when it
    /// is higher than their own product version.
    /// </summary>
    private const string MinRequiredVersion = "3.4";

    private readonly IDialogMessageService _dialogMessageService;
    private readonly IStyleRepository _styleRepository;
    private readonly ISaveFileDialogService _saveFileDialogService;
    private readonly IStylePreviewImageRenderer _stylePreviewImageRenderer;
    /// <summary>
    /// Static options shared by every export; the converter serializes the style properties inside
    /// the template.
    /// </summary>
    private static readonly JsonSerializerOptions TemplateSerializerOptions = new()
    {
        Converters = { new StylePropertyStoreModelConverter() }
    };

    public ExportStyleService(
        IDialogMessageService dialogMessageService,
        IStyleRepository styleRepository,
        ISaveFileDialogService saveFileDialogService,
        IStylePreviewImageRenderer stylePreviewImageRenderer)
    {
        _dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));
        _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
        _saveFileDialogService = saveFileDialogService ?? throw new ArgumentNullException(nameof(saveFileDialogService));
        _stylePreviewImageRenderer = stylePreviewImageRenderer ?? throw new ArgumentNullException(nameof(stylePreviewImageRenderer));
    }

    /// <summary>
    /// The style is loaded before the dialog opens, so a failing lookup throws even if the user
    /// would have cancelled. Returns the chosen path, or null on cancel without writing anything.
    /// Exceptions from serializing, rendering or compressing propagate, and then no success message
    /// is shown.
    /// </summary>
    public string? Export(Guid modificationLabel)
    {
        VisualizationStyle style = _styleRepository.LoadByLabel(modificationLabel);
        string? savePath = _saveFileDialogService.SelectFileName();
        if (savePath == null)
        {
            return null;
        }

        string templateJson = JsonSerializer.Serialize(StyleStoreModelTranslator.ToStoreModel(style), TemplateSerializerOptions);
        // Disposed at the end of the method, after the archive has been written.
        using var previewImage = _stylePreviewImageRenderer.Render(style);
        var metadata = VisualizationStyleMetaData.CreateFrom(style, previewImage);
        // The metadata uses default serializer options, without the template converter.
        string metadataJson = JsonSerializer.Serialize(StyleStoreModelTranslator.ToStoreModel(metadata));

        Zipper.Compress(
            new Jalmenex.ExternalInterfaces.ZipEntryBuilder()
                .AddEntry("Template", CreateEntryStream(templateJson))
                .AddEntry("MetaData", CreateEntryStream(metadataJson))
                .AddEntry("MinRequiredVersion", CreateEntryStream(MinRequiredVersion))
                .GetResult(),
            savePath);

        _dialogMessageService.Show(
            LocalisateResources.VisualizationStyleExportSuccess,
            LocalisateResources.JalmenexLogicTitle,
            MessageBoxButton.OK,
            MessageBoxImage.Information);

        return savePath;
    }

    /// <summary>
    /// Each entry gets its own stream over the UTF-8 bytes of its text.
    /// </summary>
    private static MemoryStream CreateEntryStream(string text)
    {
        return new MemoryStream(Encoding.UTF8.GetBytes(text));
    }
}
