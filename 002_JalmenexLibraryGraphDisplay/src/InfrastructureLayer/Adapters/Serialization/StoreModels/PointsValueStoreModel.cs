namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения значений точек.
/// </summary>
internal sealed class PointsValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 2;

    /// <summary>
    /// Точки.
    /// </summary>
    public IReadOnlyList<PointStoreModel> Points { get; init; } = Array.Empty<PointStoreModel>();
}
