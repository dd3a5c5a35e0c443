namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения данных эллипса.
/// </summary>
internal sealed class EllipseDataValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 12;

    /// <summary>
    /// Тип.
    /// </summary>
    public int Type { get; init; }

    /// <summary>
    /// Начало дуги.
    /// </summary>
    public ushort SectorBeginAngle { get; init; }

    /// <summary>
    /// Конец дуги.
    /// </summary>
    public ushort SectorEndAngle { get; init; }
}
