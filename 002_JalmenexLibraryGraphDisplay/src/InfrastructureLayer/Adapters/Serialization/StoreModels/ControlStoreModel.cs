namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения элемента управления.
/// </summary>
internal sealed class ControlStoreModel
{
    /// <summary>
    /// Имя типа.
    /// </summary>
    public string Type { get; init; } = string.Empty;

    /// <summary>
    /// Свойства.
    /// </summary>
    public IReadOnlyList<PropertyStoreModel> Properties { get; init; } = Array.Empty<PropertyStoreModel>();
}
