namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Базовая модель хранимого ресурса.
/// </summary>
internal abstract class BaseResourceStoreModel : ISerializationDiscriminator
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public abstract int Discriminator { get; }
}
