/*
 * Adds a style to the repository from archive bytes already in memory, without dialogs, and
 * reports the outcome only as a boolean. It reads the same three entries as the interactive
 * importer and applies the same version check and JSON decoding. A style whose UniqueId and
 * ModificationLabel pair already exists is skipped.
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

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;

internal sealed class ImportStyleToProjectService : IImportStyleToProjectService
{
    private static readonly Version DefaultApplicationVersion = new(1, 0, 0);
    private static readonly JsonSerializerOptions TemplateSerializerOptions = new()
    {
        Converters = { new StylePropertyStoreModelConverter() }
    };

    private readonly IStyleRepository _styleRepository;
    private readonly IStyleProvider _styleProvider;

    public ImportStyleToProjectService(
        IStyleRepository styleRepository,
        IStyleProvider styleProvider)
    {
        _styleRepository = styleRepository ?? throw new ArgumentNullException(nameof(styleRepository));
        _styleProvider = styleProvider ?? throw new ArgumentNullException(nameof(styleProvider));
    }

    /// <summary>
    /// Null or empty input, a rejected archive, a duplicate, or an InvalidDataException,
    /// DecompressException, JsonException or InvalidOperationException all give false; other
    /// exceptions propagate. No host notification follows the add.
    /// </summary>
    public bool Import(byte[] styleFileData)
    {
        if (styleFileData == null || styleFileData.Length == 0)
        {
            return false;
        }

        try
        {
            VisualizationStyle? style = LoadStyle(styleFileData);
            if (style == null)
            {
                return false;
            }

            if (_styleRepository.LoadAll().Any(item => item.UniqueId == style.UniqueId && item.ModificationLabel == style.ModificationLabel))
            {
                return false;
            }

            _styleRepository.AddStyle(style);
            return true;
        }
        catch (Exception ex) when (ex is InvalidDataException or DecompressException or JsonException or InvalidOperationException)
        {
            return false;
        }
    }

    /// <summary>
    /// The local ExtractEntry function shares the archive stream and one output buffer.
    /// </summary>
    private VisualizationStyle? LoadStyle(byte[] styleFileData)
    {
        using var archiveStream = new MemoryStream(styleFileData);
        using var output = new MemoryStream();
        byte[] ExtractEntry(string entryName)
        {
            // Clearing the buffer first keeps the previous entry's bytes out; ToArray then copies
            // out just this entry.
            output.SetLength(0);
            Zipper.Decompress(archiveStream, output, entryName);
            return output.ToArray();
        }

        byte[] templateData = ExtractEntry("Template");
        byte[] metadataData = ExtractEntry("MetaData");
        byte[] minVersionData = ExtractEntry("MinRequiredVersion");

        // An empty or whitespace entry fails to parse and returns null; "3.4" passes against
        // product 3.4.0 because its undefined build part compares lower than zero.
        if (!Version.TryParse(Encoding.UTF8.GetString(minVersionData).Trim(), out Version? requiredVersion) ||
            requiredVersion == null)
        {
            return null;
        }

        if (requiredVersion > GetApplicationVersion())
        {
            return null;
        }

        // Empty template text makes Deserialize throw JsonException, which Import turns into
        // false.
        StyleTemplateStoreModel? templateModel = JsonSerializer.Deserialize<StyleTemplateStoreModel>(Encoding.UTF8.GetString(templateData), TemplateSerializerOptions);
        VisualizationStyleMetaDataStoreModel? metadataModel = JsonSerializer.Deserialize<VisualizationStyleMetaDataStoreModel>(Encoding.UTF8.GetString(metadataData));
        return templateModel != null && metadataModel != null
            ? StyleStoreModelTranslator.ToDomain(templateModel, metadataModel, _styleProvider.CreateControlStyles())
            : null;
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
}
