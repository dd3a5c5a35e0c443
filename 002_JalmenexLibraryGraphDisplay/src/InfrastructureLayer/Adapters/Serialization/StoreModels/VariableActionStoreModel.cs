namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения действия переменной.
/// </summary>
internal sealed class VariableActionStoreModel : BaseActionStoreModel
{
    /// <inheritdoc />
    public override int Discriminator => 2;

    /// <summary>
    /// Переменная.
    /// </summary>
    public VariableValueStoreModel? Variable { get; init; }
}
