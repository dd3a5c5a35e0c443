namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

/// <summary>
/// Модель хранения значения типа свойства-перечисления в стиле.
/// </summary>
internal sealed class StyleEnumPropertyStoreModel : StylePropertyStoreModel
{
    /// <inheritdoc />
    public override int Discriminator => 3;

    /// <summary>
    /// Тип перечисления.
    /// </summary>
    public EnumTypeDiscriminator EnumType { get; init; }

    /// <summary>
    /// Значение.
    /// </summary>
    public int Value { get; init; }
}
