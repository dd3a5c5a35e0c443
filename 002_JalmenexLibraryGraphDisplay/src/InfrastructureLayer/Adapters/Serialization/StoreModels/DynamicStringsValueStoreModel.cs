namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels;

/// <summary>
/// Модель хранения динамических строк.
/// </summary>
internal sealed class DynamicStringsValueStoreModel : BasePropertyValueStoreModel
{
    /// <summary>
    /// Дескриптор типа.
    /// </summary>
    public override int Discriminator => 6;

    /// <summary>
    /// Динамические строки.
    /// </summary>
    public IReadOnlyList<DynamicStringStoreModel> Strings { get; init; } = Array.Empty<DynamicStringStoreModel>();
}
