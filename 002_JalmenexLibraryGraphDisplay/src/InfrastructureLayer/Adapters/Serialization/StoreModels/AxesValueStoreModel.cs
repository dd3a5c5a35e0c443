namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения значения осей.
/// </summary>
internal sealed class AxesValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 10;

    /// <summary>
    /// Ось Х.
    /// </summary>
    public AxisStoreModel? AxisX { get; init; }

    /// <summary>
    /// Ось У.
    /// </summary>
    public AxisStoreModel? AxisY { get; init; }
}
