namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранимого свойства.
/// </summary>
internal sealed class PropertyStoreModel
{
    /// <summary>
    /// Имя.
    /// </summary>
    public string Name { get; init; } = string.Empty;

    /// <summary>
    /// Значение.
    /// </summary>
    public BasePropertyValueStoreModel Value { get; init; } = null!;

    /// <summary>
    /// Тип свойства.
    /// </summary>
    public BasePropertyValueStoreModel PropertyType { get; init; } = null!;
}
