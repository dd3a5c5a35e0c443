namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения действия на экране.
/// </summary>
internal sealed class ScreenActionStoreModel : BaseActionStoreModel
{
    /// <inheritdoc />
    public override int Discriminator => 1;

    /// <summary>
    /// Полное имя целевого экрана.
    /// </summary>
    public string ScreenFullName { get; init; } = string.Empty;

    /// <summary>
    /// Полное имя экрана-источника.
    /// </summary>
    public string SourceScreenFullName { get; init; } = string.Empty;
}
