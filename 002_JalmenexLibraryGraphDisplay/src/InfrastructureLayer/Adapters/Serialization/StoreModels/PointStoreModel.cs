namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения точки.
/// </summary>
internal sealed class PointStoreModel
{
    /// <summary>
    /// Координата по X.
    /// </summary>
    public double X { get; init; }

    /// <summary>
    /// Координата по Y.
    /// </summary>
    public double Y { get; init; }
}
