namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения значений динамических цветов.
/// </summary>
internal sealed class DynamicColorsValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 14;

    /// <summary>
    /// Список наборов "Значение переменной, Цвет" для динамического цвета.
    /// </summary>
    public IReadOnlyList<DynamicColorStoreModel> Colors { get; init; } = Array.Empty<DynamicColorStoreModel>();
}
