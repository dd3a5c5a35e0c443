namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения значений перечисления.
/// </summary>
internal sealed class EnumValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 5;

    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public EnumTypeDiscriminator EnumDiscriminator { get; init; }

    /// <summary>
    /// Значение.
    /// </summary>
    public int Value { get; init; }
}
