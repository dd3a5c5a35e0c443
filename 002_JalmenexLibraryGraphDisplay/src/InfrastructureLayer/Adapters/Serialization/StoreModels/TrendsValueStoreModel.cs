namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения значений трендов.
/// </summary>
internal sealed class TrendsValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 9;

    /// <summary>
    /// Тренды.
    /// </summary>
    public IReadOnlyList<TrendStoreModel> Trends { get; init; } = Array.Empty<TrendStoreModel>();
}
