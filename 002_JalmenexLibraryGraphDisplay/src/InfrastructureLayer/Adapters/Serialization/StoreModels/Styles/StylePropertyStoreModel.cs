namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

/// <summary>
/// Модель хранения свойства в стиле.
/// </summary>
public abstract class StylePropertyStoreModel : ISerializationDiscriminator
{
    /// <summary>
    /// Дескриптор.
    /// </summary>
    public abstract int Discriminator { get; }

    /// <summary>
    /// Имя свойства.
    /// </summary>
    public string Name { get; init; } = null!;

    /// <summary>
    /// Применение.
    /// </summary>
    public bool IsApplied { get; init; }
}
