namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization;

/// <summary>
/// Имена записей файла стиля.
/// </summary>
internal class StyleZipEntryNames
{
    /// <summary>
    /// Файл с данными шаблона стиля.
    /// </summary>
    internal const string TemplateSectionName = "Template";

    /// <summary>
    /// Файл с мета-данными стиля.
    /// </summary>
    internal const string MetaDataSectionName = "MetaData";

    /// <summary>
    /// Минимальная версия для использования.
    /// </summary>
    internal const string MinRequiredVersionName = "MinRequiredVersion";
}
