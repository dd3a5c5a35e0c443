namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

/// <summary>
/// Модель хранения стилей элемента управления.
/// </summary>
public sealed class ControlStyleStoreModel
{
    /// <summary>
    /// Тип элемента управления.
    /// </summary>
    public string ControlType { get; init; } = null!;

    /// <summary>
    /// Применен ли стиль.
    /// </summary>
    public bool IsApplied { get; init; }

    /// <summary>
    /// Свойства.
    /// </summary>
    public IReadOnlyList<StylePropertyStoreModel> Properties { get; init; } = Array.Empty<StylePropertyStoreModel>();
}
