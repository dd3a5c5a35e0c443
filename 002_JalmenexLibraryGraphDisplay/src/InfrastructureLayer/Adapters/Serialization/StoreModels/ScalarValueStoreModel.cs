namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения скалярных значений.
/// </summary>
internal sealed class ScalarValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 1;

    /// <summary>
    /// Дескриптор типа скалярного значения.
    /// </summary>
    public ScalarValueDiscriminator ValueDiscriminator { get; init; }

    /// <summary>
    /// Значение.
    /// </summary>
    public object Value { get; init; } = null!;
}
