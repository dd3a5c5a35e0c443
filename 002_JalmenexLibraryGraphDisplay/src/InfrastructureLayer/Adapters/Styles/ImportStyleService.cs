/*
 * Lets the user pick a style archive, checks and decodes it, and adds the style to the repository
 * unless a matching one exists. Import drives the flow. LoadStyle reads the Template, MetaData and
 * MinRequiredVersion entries and compares the version with the running product version. It then
 * turns the two JSON payloads into a domain style, using the control styles from the style
 * provider. Cancelling, a literal JSON null in either payload, or any rejection returns null; each
 * rejection shows a dialog.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Windows;
using LocalisateResources = Jalmenex.LibraryGraphDisplay.Properties.Resources;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;

internal sealed class ImportStyleService : IImportStyleService
{
    /// <summary>
    /// Used when the product version can't be read or parsed.
    /// </summary>
    private static readonly Version DefaultApplicationVersion = new(1, 0, 0);
    private static readonly JsonSerializerOptions TemplateSerializerOptions = new()
    {
        Converters = { new StylePropertyStoreModelConverter() }
    };

    private readonly IDialogMessageService _dialogMessageService;
    private readonly IStyleRepository _styleRepository;
    private readonly IOpenFileDialogService _openFileDialogService;
    private readonly IStyleProvider _styleProvider;
    private readonly IHostProject _host;

    public ImportStyleService(
        IDialogMessageService dialogMessageService,
        IStyleRepository styleRepository,
        IOpenFileDialogService openFileDialogService,
        IStyleProvider styleProvider,
        IHostProject host)
    {
        _dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));
        _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
        _openFileDialogService = openFileDialogService ?? throw new ArgumentNullException(nameof(openFileDialogService));
        _styleProvider = styleProvider ?? throw new ArgumentNullException(nameof(styleProvider));
        _host = host ?? throw new ArgumentNullException(nameof(host));
    }

    /// <summary>
    /// Returns null on cancel, on a rejected archive or on a duplicate; the host is notified only
    /// after the style has been added.
    /// </summary>
    public VisualizationStyle? Import()
    {
        string? openPath = _openFileDialogService.SelectFileName();
        if (openPath == null)
        {
            return null;
        }

        VisualizationStyle? style = LoadStyle(openPath);
        if (style == null)
        {
            return null;
        }

        // A duplicate needs both UniqueId and ModificationLabel to match, so a style with the same
        // UniqueId but another label is added as a new entry.
        if (_styleRepository.LoadAll().Any(item => item.UniqueId == style.UniqueId && item.ModificationLabel == style.ModificationLabel))
        {
            _dialogMessageService.Show(
                LocalisateResources.VisualizationStyleAlreadyExists,
                LocalisateResources.JalmenexLogicTitle,
                MessageBoxButton.OK,
                MessageBoxImage.Information);
            return null;
        }

        _styleRepository.AddStyle(style);
        _host.NotifyOnVisualizationChanges(false);
        return style;
    }

    private VisualizationStyle? LoadStyle(string path)
    {
        try
        {
            byte[]? templateData = Zipper.ExtractEntry("Template", path);
            byte[]? metadataData = Zipper.ExtractEntry("MetaData", path);
            byte[]? minVersionData = Zipper.ExtractEntry("MinRequiredVersion", path);
            // A missing entry gets the same generic error as a corrupt one.
            if (templateData == null || metadataData == null || minVersionData == null)
            {
                ShowError();
                return null;
            }

            // Text such as "3.4" parses as Version(3, 4), whose build part is undefined.
            string minVersionText = Encoding.UTF8.GetString(minVersionData).Trim();
            if (!Version.TryParse(minVersionText, out Version? requiredVersion) ||
                requiredVersion == null)
            {
                ShowError();
                return null;
            }

            // An undefined part compares lower than zero. Required 3.4 passes against product
            // 3.4.0, but fails against 3.3.9, and then the warning shows the archive's version
            // text.
            if (requiredVersion > GetApplicationVersion())
            {
                _dialogMessageService.Show(
                    string.Format(LocalisateResources.VisualizationStyleImportNewerVersion, minVersionText),
                    LocalisateResources.JalmenexLogicTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                return null;
            }

            StyleTemplateStoreModel? templateModel = JsonSerializer.Deserialize<StyleTemplateStoreModel>(Encoding.UTF8.GetString(templateData), TemplateSerializerOptions);
            VisualizationStyleMetaDataStoreModel? metadataModel = JsonSerializer.Deserialize<VisualizationStyleMetaDataStoreModel>(Encoding.UTF8.GetString(metadataData));
            // A literal JSON null in either payload gives no style and no error dialog.
            return templateModel != null && metadataModel != null
                ? StyleStoreModelTranslator.ToDomain(templateModel, metadataModel, _styleProvider.CreateControlStyles())
                : null;
        }
        catch (Exception ex) when (ex is InvalidDataException or DecompressException or JsonException)
        {
            ShowError();
            return null;
        }
    }

    private static Version GetApplicationVersion()
    {
        string? location = Assembly.GetEntryAssembly()?.Location;
        string version = location == null
            ? "1.0.0"
            : FileVersionInfo.GetVersionInfo(location).ProductVersion ?? "1.0.0";
        version = string.Join(".", version.Split('.').Take(3));
        return Version.TryParse(version, out Version? applicationVersion) && applicationVersion != null
            ? applicationVersion
            : DefaultApplicationVersion;
    }

    /// <summary>
    /// One message covers missing entries, bad version text and decompression or JSON failures.
    /// </summary>
    private void ShowError()
    {
        _dialogMessageService.Show(
            LocalisateResources.VisualizationStyleImportError,
            LocalisateResources.JalmenexLogicTitle,
            MessageBoxButton.OK,
            MessageBoxImage.Error);
    }
}
