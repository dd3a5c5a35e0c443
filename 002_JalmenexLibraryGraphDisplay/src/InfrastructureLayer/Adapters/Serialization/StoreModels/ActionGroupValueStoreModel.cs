namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения значения действия.
/// </summary>
internal sealed class ActionGroupValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 7;

    /// <summary>
    /// Действия.
    /// </summary>
    public IReadOnlyList<BaseActionStoreModel> Actions { get; init; } = Array.Empty<BaseActionStoreModel>();
}
