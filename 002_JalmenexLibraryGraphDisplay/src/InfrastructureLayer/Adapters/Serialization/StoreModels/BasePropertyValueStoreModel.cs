namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Базовая модель хранения значений свойств для сериализации.
/// </summary>
internal abstract class BasePropertyValueStoreModel : ISerializationDiscriminator
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public abstract int Discriminator { get; }
}
