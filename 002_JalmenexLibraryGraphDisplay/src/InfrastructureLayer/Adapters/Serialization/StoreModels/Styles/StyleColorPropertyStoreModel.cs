namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

/// <summary>
/// Модель хранения значения типа свойства цвета в стиле.
/// </summary>
public sealed class StyleColorPropertyStoreModel : StylePropertyStoreModel
{
    /// <inheritdoc />
    public override int Discriminator => 1;

    /// <summary>
    /// Значение.
    /// </summary>
    public long Value { get; init; }
}
