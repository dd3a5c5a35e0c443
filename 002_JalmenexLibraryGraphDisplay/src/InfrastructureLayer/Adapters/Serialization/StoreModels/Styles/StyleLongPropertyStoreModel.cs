namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

/// <summary>
/// Модель хранения значения типа свойства <see cref="long"/> в стиле.
/// </summary>
public sealed class StyleLongPropertyStoreModel : StylePropertyStoreModel
{
    /// <inheritdoc />
    public override int Discriminator => 2;

    /// <summary>
    /// Значение.
    /// </summary>
    public long Value { get; init; }
}
