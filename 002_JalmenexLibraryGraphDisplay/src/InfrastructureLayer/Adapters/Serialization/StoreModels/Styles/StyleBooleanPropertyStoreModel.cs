namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

/// <summary>
/// Модель хранения значения типа свойства <see cref="bool"/> в стиле.
/// </summary>
public sealed class StyleBooleanPropertyStoreModel : StylePropertyStoreModel
{
    /// <inheritdoc />
    public override int Discriminator => 0;

    /// <summary>
    /// Значение.
    /// </summary>
    public bool Value { get; init; }
}
