using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;

/// <summary>
/// Репозиторий стилей
/// </summary>
internal sealed class StyleRepository : IStyleRepository
{
    /// <summary>
    /// Список стилей
    /// </summary>
    private readonly List<VisualizationStyle> _styles = new();

    /// <summary>
    /// Cловарь стилей для быстрого поиска по метке
    /// </summary>
    private readonly Dictionary<Guid, VisualizationStyle> _stylesByLabel = new();

    /// <summary>
    /// Создает <see cref="StyleRepository"/>.
    /// </summary>
    /// <param name="styleProvider">Поставщик стилей.</param>
    public StyleRepository(IStyleProvider styleProvider)
    {
        if (styleProvider is null)
            throw new ArgumentNullException(nameof(styleProvider));

        // The standard style is added first, so it starts at index 0. AddStyleAfter always inserts
        // at index 1 or later, so it cannot place a style before it.
        AddStyle(VisualizationStyle.AsSystem(styleProvider, Properties.Resources.StandardStyleName));
    }

    /// <summary>
    /// Загружает все стили.
    /// </summary>
    /// <returns>Все стили.</returns>
    public IEnumerable<VisualizationStyle> LoadAll() => _styles;

    /// <summary>
    /// Загружает пользовательские стили.
    /// </summary>
    /// <returns>Пользовательские стили.</returns>
    public IEnumerable<VisualizationStyle> LoadUserStyles() => _styles.Where(style => !style.IsSystem);

    /// <summary>
    /// Добавляет стиль.
    /// </summary>
    /// <param name="style">Стиль визуализации.</param>
    public void AddStyle(VisualizationStyle style)
    {
        // Validation runs before either collection changes, so a rejected style leaves the list
        // and the dictionary holding the same styles.
        EnsureCanBeAdded(style);

        _styles.Add(style);
        _stylesByLabel.Add(style.ModificationLabel, style);
    }

    /// <summary>
    /// Добавляет стиль после стиля с указанным индексом.
    /// </summary>
    /// <param name="style">Добавляемый стиль.</param>
    /// <param name="afterModificationLabel">Метка модификации стиля, после которого необходимо добавить стиль.</param>
    public void AddStyleAfter(VisualizationStyle style, Guid afterModificationLabel)
    {
        // The list is searched instead of the dictionary because the insertion index is needed. A
        // missing anchor is reported before the new style is validated.
        var afterStyleIndex = _styles.FindIndex(item => item.ModificationLabel == afterModificationLabel);
        if (afterStyleIndex < 0)
            throw new InvalidOperationException("Style with the specified modification label not found");

        EnsureCanBeAdded(style);

        // Example: with the anchor at index 2, the new style goes to index 3 and the later styles
        // shift by one.
        _styles.Insert(afterStyleIndex + 1, style);
        _stylesByLabel.Add(style.ModificationLabel, style);
    }

    /// <summary>
    /// Удаляет стиль.
    /// </summary>
    /// <param name="modificationLabel">Метка модификации стиля визуализации.</param>
    public void RemoveStyle(Guid modificationLabel)
    {
        if (!_stylesByLabel.TryGetValue(modificationLabel, out var styleToRemove))
            throw new InvalidOperationException("Style with the specified modification label not found");

        // The list entry is found by reference to the style stored under the label.
        _styles.RemoveAt(_styles.FindIndex(item => item == styleToRemove));
        _stylesByLabel.Remove(modificationLabel);
    }

    /// <summary>
    /// Загружает стиль по метке.
    /// </summary>
    /// <param name="modificationLabel">Метка модификации стиля визуализации.</param>
    public VisualizationStyle LoadByLabel(Guid modificationLabel)
    {
        if (!_stylesByLabel.TryGetValue(modificationLabel, out var style))
            throw new InvalidOperationException("Style with the specified modification label not found");

        return style;
    }

    /// <summary>
    /// Заменяет версию стиля.
    /// </summary>
    /// <param name="oldModificationLabel">Старая метка модификации стиля визуализации.</param>
    /// <param name="newVersion">Новая версия стиля визуализации.</param>
    public void ReplaceVersion(Guid oldModificationLabel, VisualizationStyle newVersion)
    {
        if (newVersion is null)
            throw new ArgumentNullException(nameof(newVersion));

        // All checks come before any change, so a failed replacement leaves both collections
        // untouched.
        if (!_stylesByLabel.TryGetValue(oldModificationLabel, out var oldVersion))
            throw new InvalidOperationException("Style with the specified modification label not found");

        // Any existing label is rejected, the old one included, so the new version must carry a
        // label of its own.
        if (_stylesByLabel.ContainsKey(newVersion.ModificationLabel))
            throw new InvalidOperationException("Style with the same modification label already exists");

        var oldStyleIndex = _styles.FindIndex(item => item == oldVersion);

        // The new version takes the old one's position, keeping the order returned by LoadAll.
        _styles[oldStyleIndex] = newVersion;
        _stylesByLabel.Remove(oldModificationLabel);
        _stylesByLabel.Add(newVersion.ModificationLabel, newVersion);
    }

    /// <summary>
    /// Проверяет возможность добавления стиля.
    /// </summary>
    /// <param name="style">Стиль визуализации.</param>
    private void EnsureCanBeAdded(VisualizationStyle style)
    {
        if (style is null)
            throw new ArgumentNullException(nameof(style));

        if (_stylesByLabel.ContainsKey(style.ModificationLabel))
            throw new InvalidOperationException("Style with the same modification label already exists");
    }
}
