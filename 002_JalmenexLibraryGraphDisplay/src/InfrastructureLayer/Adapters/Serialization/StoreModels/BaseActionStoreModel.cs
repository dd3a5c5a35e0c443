namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Базовая модель хранения действий.
/// </summary>
internal abstract class BaseActionStoreModel : ISerializationDiscriminator
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public abstract int Discriminator { get; }

    /// <summary>
    /// Тип действия.
    /// </summary>
    public int Type { get; init; }
}
