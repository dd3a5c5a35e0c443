namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения элементов меню.
/// </summary>
internal sealed class MenuElementsValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 8;

    /// <summary>
    /// Элементы меню.
    /// </summary>
    public IReadOnlyList<MenuElementStoreModel> Elements { get; init; } = Array.Empty<MenuElementStoreModel>();
}
